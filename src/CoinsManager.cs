/*
 * Pools pickup coins by ECoin type. Init_AtStart deactivates every cached coin. SpawnCoin reuses
 * the first inactive coin of each matching entry, or else clones element 0 of that entry's list as
 * a new pooled coin, so each list needs one coin assigned.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CCoinRandom
{
	public ECoin _type;
	
	public int _count;
}

[System.Serializable]
public class CCoin
{
	public ECoin _type;
	public List<Coin_base> _coins_cached;
	
	/// <summary>
	/// Unlike AddAmmo, the clone is deactivated before it is returned. Spawn therefore gets it in
	/// the same inactive state as a reused coin.
	/// </summary>
	public Coin_base AddCoin(Transform _parent)
	{
		GameObject _go = Object.Instantiate(_coins_cached[0].gameObject, Vector3.zero, Quaternion.identity);
		Coin_base _coin = _go.GetComponent<Coin_base>();
		
		_coin.Init();
		
		_coin.transf.SetParent(_parent);
		_coin.Obj.SetActive(false);
		_coins_cached.Add(_coin);

		return _coin;
	}
}

public class Coins_Manager : MonoBehaviour {

	public Transform m_Parent;

	public CCoin[] m_Coins;
	
	public void Init_AtStart()
	{
		for(int i = 0; i < m_Coins.Length; i++)
		{
			for(int j = 0; j < m_Coins[i]._coins_cached.Count; j++)
			{
				m_Coins[i]._coins_cached[j].Obj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// As with ammo, every entry matching the type spawns one coin.
	/// </summary>
	public void SpawnCoin(ECoin _type, Vector3 _pos)
	{
		for(int i = 0; i < m_Coins.Length; i++)
		{
			if(m_Coins[i]._type == _type)
			{
				bool b_found = false;

				for(int j = 0; j < m_Coins[i]._coins_cached.Count; j++)
				{
					if(!m_Coins[i]._coins_cached[j].Obj.activeSelf)
					{
						m_Coins[i]._coins_cached[j].transf.position = _pos;
						m_Coins[i]._coins_cached[j].Spawn(_pos);
						b_found = true;
						break;
					}
				}

				if(!b_found)
				{
					Coin_base _coin = m_Coins[i].AddCoin(m_Parent);
					_coin.Spawn(_pos);
				}
			}
		}
	}
}
