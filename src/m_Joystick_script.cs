/*
 * On-screen joystick that turns a touch on its marker into a direction and speed factor for the
 * player. A touch is captured only on Began within f_radius_marker of the marker and is then
 * tracked by finger id. The marker follows it, clamped to f_radius_zone around the joystick
 * center, and each event sends the offset and a speed factor to Player_script.OnGestured. On
 * release, or once the touch is beyond f_radius_zone_max from the marker, IMarkerOff returns the
 * marker and lowers the speed to its minimum.
 */
using UnityEngine;
using System.Collections;

public class m_Joystick_script : TouchReceiver 
{
	public Transform m_marker;
	public Camera m_Camera;
	public float f_radius_marker;
	public float f_radius_zone;
	public float f_radius_zone_max = 0.7f;
	public float f_koef = 2;

	private Player_script m_player;
	private int i_touch_id;
	private bool b_work;
	private Vector2 v_koef_speed;
	Vector2 v_dir = Vector2.zero;
	Vector2 v_dirZ = Vector2.zero;
	Vector2 tPos = Vector3.zero;
	float _dist;
	Vector3 target_Pos = Vector3.zero;

	public override void Init()
	{
		base.Init();
		Obj.SetActive(false);
		// x is the minimum speed factor and y is the range above it, so factors run from x to 1.
		v_koef_speed = new Vector2(Global.f_player_min_fly_speed, 1f - Global.f_player_min_fly_speed);
	}

	public override void Initilization()
	{
		m_player = Scene_Manager.insta.m_current_manager.m_Player;
		b_work = false;
		base.Initilization();
	}

	public override void OnGesture(CGesture gesture)
	{
		// The base zone check is not called, so activeZone plays no part here.
		tPos = m_Camera.ScreenToWorldPoint(gesture.endPoint);
		v_dir = (Vector2)tPos - (Vector2)m_marker.position;
		_dist = v_dir.magnitude;

		if (!b_work && gesture.phase == TouchPhase.Began && _dist <= f_radius_marker)
		{
			StopCoroutine("IMarkerOff");
			b_work = true;
			v_dirZ = v_dir;
			target_Pos = new Vector3(tPos.x, tPos.y, m_marker.position.z);
			i_touch_id = gesture.id;
		}

		if (b_work && gesture.id == i_touch_id)
		{
		if (_dist <= f_radius_zone_max)		// touch is available still
			{
			v_dirZ = tPos - (Vector2)transf.position;
			_dist = v_dirZ.magnitude;

			if (_dist > f_radius_zone)
			{
				// Clamps the point to the zone edge: with radius 1 and a point 2 away, it lands 1
				// away in the same direction.
				tPos = (Vector2)transf.position + v_dirZ * f_radius_zone / _dist;
				_dist = f_radius_zone;
			}

			target_Pos = new Vector3(tPos.x, tPos.y, m_marker.position.z);
			
			if (gesture.phase == TouchPhase.Ended || gesture.phase == TouchPhase.Canceled)
				{
				b_work = false;
				float _koefSpeed = v_koef_speed.x + Mathf.Min(_dist / f_radius_zone, 1f) * v_koef_speed.y;
				StartCoroutine("IMarkerOff", _koefSpeed);
				}

			m_marker.position = Vector3.Lerp(m_marker.position, target_Pos, Time.deltaTime * 5);
			m_player.OnGestured(v_dirZ * f_koef, gesture, v_koef_speed.x + _dist / f_radius_zone * v_koef_speed.y);
			}
		else		// touch went out of Maximum zone
			{
			// InputClass passes this same gesture instance to all receivers, so receivers called
			// later see Ended too.
			gesture.phase = TouchPhase.Ended;
			b_work = false;
			float _koefSpeed = v_koef_speed.x + Mathf.Min(_dist / f_radius_zone, 1f) * v_koef_speed.y;
			StartCoroutine("IMarkerOff", _koefSpeed);
			m_marker.position = Vector3.Lerp(m_marker.position, target_Pos, Time.deltaTime * 5);
			m_player.OnGestured(v_dirZ * f_koef, gesture, _koefSpeed);
			}
		}
	}

	IEnumerator IMarkerOff(float _koefSpeed)
	{
		Vector3 pos1 = m_marker.position;
		for (float t = 0; t < 1f; t += Time.deltaTime / 0.1f)
		{
			Vector3 pos2 = new Vector3(transf.position.x, transf.position.y, pos1.z);
			m_marker.position = Vector3.Lerp(pos1, pos2, t);
			yield return null;
		}
		m_marker.position = new Vector3(transf.position.x, transf.position.y, pos1.z);
		// Decay time shrinks with the starting factor: with minimum 0.4 and a release factor of
		// 0.7, it is 1 s times 0.3 / 0.6 = 0.5 s.
		float _time = Global.f_player_time_dump_fly_speed * ((_koefSpeed - v_koef_speed.x) / v_koef_speed.y);
		for (float t = 0; t < 1f; t += Time.deltaTime / _time)
		{
			m_player.SpeedKoef(Mathf.Lerp(_koefSpeed, v_koef_speed.x, t));
			yield return null;
		}
		m_player.SpeedKoef(v_koef_speed.x);
	}
	
	void OnDrawGizmosSelected() 
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(transform.position, f_radius_marker);

		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, f_radius_zone);
	}
}
