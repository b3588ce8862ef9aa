/*
 * A coin that first hops a short random distance and, once collected, flies to the player and
 * credits its value. Spawn starts ISpawn, which moves the coin over 0.2 s to a point 0.035 to 0.05
 * units away on x and y. Complite stops that and runs IFollowToPlayer, which then deactivates the
 * coin.
 */
using UnityEngine;
using System.Collections;

public class Coin_base : GameObj_Base {

	public ECoin m_Type;
	public int f_CoinValue = 1;
	
	private Vector3 v_offset = new Vector3(0f, 0f, 0.05f);

	public override void Spawn(Vector3 _pos) {
		transf.position = _pos;
		Obj.SetActive(true);
		m_enabled = true;
		StartCoroutine("ISpawn");
	}


	IEnumerator ISpawn() {
		Vector3 pos1 = transf.position;
		// The sign of a random offset picks the direction on each axis independently.
		Vector3 pos2 = transf.position + new Vector3(Mathf.Sign(Random.value - 0.5f) * Random.Range(0.035f, 0.05f), Mathf.Sign(Random.value - 0.5f) * Random.Range(0.035f, 0.05f), 0f);
		
		float t = 0f;
		while (t < 1f) {
			transf.position = Vector3.Lerp(pos1, pos2, t);

			yield return null;
			t += Find.dt / 0.2f;
		}
		
		transf.position = pos2;
	}

	public override void Complite(float _value) {
		StopCoroutine("ISpawn");
		
		StartCoroutine(IFollowToPlayer(_value));
	}

	IEnumerator IFollowToPlayer(float _time) {
			m_enabled = false;
			Vector3 pos1 = transf.position;
			Transform pos2_tr = Scene_Manager.insta.m_current_manager.m_Player.transf;
			// Duration scales with distance: _time is seconds per unit, so 3 units at 0.2 take
			// 0.6 s.
			float f_Time = (pos2_tr.position - pos1).magnitude * _time;
			
			float t = 0f;
			while (t < 1f) {
				// The player's position is read again each frame, so the coin follows a moving
				// player.
				transf.position = Vector3.Lerp(pos1, pos2_tr.position + v_offset, t);
				
				yield return null;
				t += Find.dt / f_Time;
			}
			
			transf.position = pos2_tr.position + v_offset;
			
			Player_Coins_manager.insta.Complite(f_CoinValue);
			Obj.SetActive(false);
	}
}
