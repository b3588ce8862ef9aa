/*
 * Pools projectiles by ammo type. Each CAmmo entry holds the speed and damage it applies, plus a
 * list of Ammo_base instances. Ammo_manager reuses an inactive instance of that list or grows the
 * list when none is free. Element 0 of each list is the clone template, so every type used needs
 * at least one instance assigned.
 */
using UnityEngine;

[System.Serializable]
public class CAmmo
{
	[HideInInspector]
	public string _name;
	public EAmmoType _type;
	public float _fire_delay;
	public float _ammo_speed;
	public int _damage;	
	public bool _shoot_target = true;
	public System.Collections.Generic.List<Ammo_base> _ammos = new System.Collections.Generic.List<Ammo_base>();

	/// <summary>
	/// Clones element 0 at the origin and copies this entry's speed and damage into the clone
	/// before Init. It then parents the clone and appends it, so each call grows the pool by one.
	/// The clone is not deactivated; SpawnAmmo spawns it at once.
	/// </summary>
	public Ammo_base AddAmmo(Transform _parent)
	{
		GameObject _go;
		Ammo_base _r_ammo;

		_go = Object.Instantiate(_ammos[0].gameObject, Vector3.zero, Quaternion.identity);
		_r_ammo = _go.GetComponent<Ammo_base>();
		_r_ammo.f_Speed = _ammo_speed;
		_r_ammo.m_Damage = _damage;
		_r_ammo.Init();
		_r_ammo.transf.SetParent(_parent);
		_ammos.Add(_r_ammo);

		return _r_ammo;
	}
}

[ExecuteInEditMode]
public class Ammo_manager : GameObj_Base {

	public bool b_Rename = false;

	public Transform m_Parent;

	public CAmmo[] m_Ammos;

	public override void Init_AtStart()
	{
		for(int i = 0; i < m_Ammos.Length; i++)
		{
			for(int j = 0; j < m_Ammos[i]._ammos.Count; j++)
			{
				m_Ammos[i]._ammos[j].Init_AtStart();
			}
		}
	}

	/// <summary>
	/// Every entry whose type matches spawns one projectile, so two entries sharing a type fire
	/// two. Speed and damage are written again on reuse, which keeps recycled instances in line
	/// with the entry's current values.
	/// </summary>
	public void SpawnAmmo(EAmmoType _type, Transform _firepoint, Vector2 _dir)
	{
		for(int i = 0; i < m_Ammos.Length; i++)
		{
			if(m_Ammos[i]._type == _type)
			{
				bool b_found = false;
				for(int j = 0; j < m_Ammos[i]._ammos.Count; j++)
				{
					if(!m_Ammos[i]._ammos[j].Obj.activeSelf)
					{
						m_Ammos[i]._ammos[j].m_Damage = m_Ammos[i]._damage;
						m_Ammos[i]._ammos[j].f_Speed = m_Ammos[i]._ammo_speed;
						m_Ammos[i]._ammos[j].Spawn(_firepoint, _dir);
						b_found = true;
						break;
					}
				}

				if(!b_found)
				{
					m_Ammos[i].AddAmmo(m_Parent).Spawn(_firepoint, _dir);
				}
			}
		}
	}

	/// <summary>
	/// Same pooling as the firepoint overload, but spawns from a fixed position.
	/// </summary>
	public void SpawnAmmo(EAmmoType _type, Vector3 _pos, Vector2 _dir)
	{
		for(int i = 0; i < m_Ammos.Length; i++)
		{
			if(m_Ammos[i]._type == _type)
			{
				bool b_found = false;
				for(int j = 0; j < m_Ammos[i]._ammos.Count; j++)
				{
					if(!m_Ammos[i]._ammos[j].Obj.activeSelf)
					{
						m_Ammos[i]._ammos[j].m_Damage = m_Ammos[i]._damage;
						m_Ammos[i]._ammos[j].f_Speed = m_Ammos[i]._ammo_speed;
						m_Ammos[i]._ammos[j].Spawn(_pos, _dir);
						b_found = true;
						break;
					}
				}

				if(!b_found)
				{
					m_Ammos[i].AddAmmo(m_Parent).Spawn(_pos, _dir);
				}
			}
		}
	}

	/// <summary>
	/// Returns the first entry of the type. With no match it falls back to index 0, and an empty
	/// array throws.
	/// </summary>
	public CAmmo GetAmmo(EAmmoType _type)
	{
		int _id = 0;

		for(int i = 0; i < m_Ammos.Length; i++)
		{
			if(m_Ammos[i]._type == _type)
			{
				_id = i;
				break;
			}
		}

		return m_Ammos[_id];
	}

	/// <summary>
	/// Uses the same lookup as GetAmmo, so 0 means either the first entry or no match.
	/// </summary>
	public int GetAmmoNumber(EAmmoType _type)
	{
		int _id = 0;

		for(int i = 0; i < m_Ammos.Length; i++)
		{
			if(m_Ammos[i]._type == _type)
			{
				_id = i;
				break;
			}
		}

		return _id;
	}
}
