/*
 * A boss that patrols sideways inside an x range while spinning its body sprite, firing regular
 * shots on one timer and missile volleys on a second timer whose delay is re-drawn at random. Init
 * builds the missile timer, and Spawn starts a coroutine that arms it only after the spawn time.
 * Each frame while the boss is enabled, LateUpdate moves it, turns it back at the range edges and
 * runs both firing loops.
 */
using UnityEngine;
using System.Collections;

public class Boss_6_with_rocket : Boss_base {
	
	public Transform[] m_Missile_Points;
	public EAmmoType m_MissileType;
	
	public Vector2 v_WeaponDelay_Range = new Vector2(3f,5f);
	/// <summary>
	/// Missile volley timer, built in Init with a delay drawn from v_WeaponDelay_Range.
	/// </summary>
	private CTimer t_Weapon_delay;
	
	public Transform m_Body_sprite;
	public float f_ShipRotateSpeed = 25f;
	
	public override void Init() {
		base.Init();
		t_Weapon_delay = new CTimer(Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y), false);
	}
	
	public override void Spawn(Vector3 _pos, int _layer) {
		base.Spawn(_pos, _layer);
		
		StartCoroutine("IDealyedWeaponStart");
	
	}
	
	/// <summary>
	/// Missiles begin only after f_SpawnTime seconds, not at the moment of spawning.
	/// </summary>
	IEnumerator  IDealyedWeaponStart() {
		yield return new WaitForSeconds(f_SpawnTime);
		t_Weapon_delay.Start();
		 
	}
	
	void LateUpdate() {
		if (m_enabled) {
			if (b_move) {
				Vector3 _pos = transf.position;
				Vector3 _step = transf.right * Find.dt * m_Fly_Speed * f_dir;
				_pos += _step;
				
				// A step that would leave the open x range is not applied and the direction flips
				// instead, so the boss bounces between v_X_range.x and v_X_range.y.
				if (_pos.x > v_X_range.x && _pos.x < v_X_range.y) {
					transf.position = _pos;
					
					if (f_ShipRotateSpeed != 0f) {
						float _angle = m_Body_sprite.rotation.eulerAngles.z + f_ShipRotateSpeed * f_dir * Find.dt;
						m_Body_sprite.rotation = Quaternion.Euler(new Vector3(0f, 0f, _angle));
					}
				} else {
					f_dir = -f_dir;
					
					if (b_random_dir && Obj.activeSelf && Obj.activeInHierarchy) {
						StopCoroutine("IRandomDir");
						StartCoroutine("IRandomDir", true);
					}
				}
			}
			
			if (t_Shoot_delay.active && t_Shoot_delay.Update(Find.dt)) {
				for (int i=0; i<m_Fire_Points.Length; i++) {
					Quaternion _quatr = transf.rotation * m_Fire_Points[i].rotation;
					float angle = _quatr.eulerAngles.z;
					// The fire direction is the unit vector of the combined z angle, so 90 degrees
					// gives (0, 1).
					Vector2 _dir = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
					
					Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_Ammo_type, m_Fire_Points[i], _dir);
				}
				
				t_Shoot_delay.Start();
			}
			
			if (t_Weapon_delay.active && t_Weapon_delay.Update(Find.dt)) {	
				for (int i=0; i<m_Missile_Points.Length; i++) {
					Quaternion _quatr = transf.rotation * m_Missile_Points[i].rotation;
					float angle = _quatr.eulerAngles.z;
					Vector2 _dir = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
						
					SoundManager.insta.PlaySound(ESound.s_game_RocketStart);
					Scene_Manager.insta.m_Ammo_manager.SpawnAmmo(m_MissileType, m_Missile_Points[i], _dir);
				}
				
				// The timer is re-armed only while the object is active, each time with a fresh
				// delay, by default between 3 and 5 seconds.
				if	(Obj.activeSelf && Obj.activeInHierarchy) {
					t_Weapon_delay.Start(Random.Range(v_WeaponDelay_Range.x, v_WeaponDelay_Range.y));
				}
			}	
		}
	}
}
