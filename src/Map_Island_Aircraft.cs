/*
 * Flies the player's aircraft across the map toward a target island, steering it every frame and
 * changing its speed through named coroutines. Spawn places it at the spawn point facing the
 * target. NewIsland retargets it with a short burst of faster turning. WrongIsland speeds it up,
 * slows it down again and then unblocks input. Touch drags go to the current game manager's
 * CheckBlock, and after release a fading tail of drag follows. b_Targeting records whether the
 * aircraft is over its target island's collider; trigger events or VerifyIslandCollider set it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Map_Island_Aircraft : TouchReceiver {
	public CAirSprite[] m_AirSprites;
	public SpriteRenderer m_SprRender;
	public Transform m_SpawnPoint;
	public Map_Island m_Target_Island;
	public bool b_Targeting;
    public Vector2 v_Move_Speed = new Vector2(0.4f, 0.8f);
    /// <summary>
    /// Base forward speed, kept between v_Move_Speed.x (slow) and v_Move_Speed.y (fast) by the
    /// speed coroutines.
    /// </summary>
    private float f_Current_Speed;
	public AnimationCurve curve_new_Target;
    public float f_new_target_rotate = 5f;
    public float f_Rotate_Speed = 5f;
    public float f_change_speed_time = 0.5f;
    public Vector2 v_Max_Delta_Range = new Vector2(-200, 200);
    /// <summary>
    /// f_default_rot_speed holds the inspector turn rate so that the coroutines can boost
    /// f_Rotate_Speed and restore it later.
    /// </summary>
    private float f_default_rot_speed, f_Last_Speed;

    public AudioClip m_fly_sound;
	public override void Init() {
		base.Init();
        f_default_rot_speed = f_Rotate_Speed;
	}
	
	public override void Init_AtStart() {
		Obj.SetActive(false);
	}
	
	/// <summary>
	/// The starting heading is set at once rather than lerped, so the aircraft appears already
	/// facing its target. ISlowSpeed then starts it fast and settles it to cruising speed.
	/// </summary>
	public override void Spawn() {
        SoundManager.insta.PlaySoundLoop(m_fly_sound);

        f_Rotate_Speed = f_default_rot_speed;
		transf.position = m_SpawnPoint.position;
		Vector2 _Dir = m_Target_Island.transf.position - transf.position;
		// Vector2.Angle gives an unsigned 0–180 value, so the right half is measured from up and
		// the left half from down plus 180. Negating the result turns it clockwise. For a
		// direction of (1,0) the angle is 90 and z is −90, facing right. For (−1,0) the angle is
		// 90+180=270 and z is −270, facing left. An x of 0 counts as right, because Mathf.Sign(0)
		// is 1.
		float _angle = Vector2.Angle(Mathf.Sign(_Dir.x) * Vector2.up, new Vector2(_Dir.x, _Dir.y)) + (Mathf.Sign(_Dir.x) == -1 ? 180 : 0);
		Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, -_angle));
		
		transf.rotation = rotation;
		SetSprite();
		
		Initilization();
		b_Targeting = false;
        m_enabled = true;
        StartCoroutine("ISlowSpeed");
	}

    IEnumerator ISlowSpeed()
    {
        f_Current_Speed = v_Move_Speed.y;
        yield return new WaitForSeconds(0.25f);
        // With f_change_speed_time at 0.5, the ramp from fast to slow takes about 0.5 s after the
        // 0.25 s hold. The loop stops just short of t=1, so the final assignment sets the exact
        // slow speed.
        for (float t = 0f; t < 1f; t += Time.deltaTime / f_change_speed_time)
        {
            f_Current_Speed = Mathf.Lerp(v_Move_Speed.y, v_Move_Speed.x, t);
            yield return null;
        }
        f_Current_Speed = v_Move_Speed.x;
    }

    public void NewIsland(Map_Island _island) {
		m_Target_Island = _island;
        b_Targeting = false;
        StartCoroutine("INewIsland");
	}

	IEnumerator INewIsland() {
        // With the default multiplier of 5 and a turn rate of 5, the aircraft turns at 25 for half
        // a second, so it swings quickly toward the new island. A touch that begins cancels this
        // by name.
        f_Rotate_Speed = f_default_rot_speed * f_new_target_rotate;
        yield return new WaitForSeconds(0.5f);
        f_Rotate_Speed = f_default_rot_speed;
	}

	/// <summary>
	/// First hides the rotors of every entry. Then it shows the sprite and rotors of the first
	/// entry whose type matches Global.player_current_aircraft. If no entry matches, the sprite is
	/// left unchanged and every rotor stays hidden.
	/// </summary>
	public void SetSprite() {
        for (int i = 0; i < m_AirSprites.Length; i++)
        {
            if (m_AirSprites[i]._rotors.Length > 0)
            {
                for (int r = 0; r < m_AirSprites[i]._rotors.Length; r ++)
                {
                    m_AirSprites[i]._rotors[r].SetActive(false);
                }
            }
        }
		for (int i = 0; i < m_AirSprites.Length; i ++) {
			if (m_AirSprites[i]._type == Global.player_current_aircraft) {
				m_SprRender.sprite = m_AirSprites[i]._sprite;
                if (m_AirSprites[i]._rotors.Length > 0)
                {
                    for (int r = 0; r < m_AirSprites[i]._rotors.Length; r++)
                    {
                        m_AirSprites[i]._rotors[r].SetActive(true);
                    }
                }
				break;
			}
		}
	}
	
	void Update () {
		if (m_enabled) {
            // Speed grows with the distance to the target, but the multiplier never drops below 1.
            // At 3 units away the aircraft moves at 3× base speed; within 1 unit it moves at base
            // speed, so it slows as it arrives.
            float _multi = (m_Target_Island.transf.position - transf.position).magnitude;
            _multi = Mathf.Max(1, _multi);
            transf.position += transf.up * Find.dt * f_Current_Speed * _multi;
			
			Vector2 _dir = m_Target_Island.transf.position - transf.position;
			float _angle = Vector2.Angle(Mathf.Sign(_dir.x) * Vector2.up, new Vector2(_dir.x, _dir.y)) + (Mathf.Sign(_dir.x) == -1 ? 180 : 0);
			Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, -_angle));

			// The lerp factor is rate × frame time. At a rate of 5 and a frame of 0.02 s, each
			// frame covers 10% of the remaining turn, easing the heading in rather than snapping
			// it.
			transf.rotation = Quaternion.Lerp(transf.rotation, rotation, f_Rotate_Speed * Find.dt);
		}
	}

	public void WrongIsland() {
		StartCoroutine("IRizeSpeed");
	}

	IEnumerator IRizeSpeed() {
		// Ramps up to fast speed over f_change_speed_time, holds for 2 s, then drops back to slow
		// over 0.25 s. Only after that does it re-enable the control collider through
		// Scene_Manager.
		for (float t = 0f; t < 1f; t += (Time.deltaTime / f_change_speed_time)) {
			f_Current_Speed = Mathf.Lerp(v_Move_Speed.x, v_Move_Speed.y, t);
			yield return null;
		}
		f_Current_Speed = v_Move_Speed.y;
        yield return new WaitForSeconds(2f);

        for (float t = 0f; t < 1f; t += (Time.deltaTime / 0.25f))
        {
            f_Current_Speed = Mathf.Lerp(v_Move_Speed.y, v_Move_Speed.x, t);
            yield return null;
        }
        Scene_Manager.insta.BlockControlCollider(false, this);
        f_Current_Speed = v_Move_Speed.x;
    }
	
	public override void OnGesture(CGesture gesture) {
		if (!m_enabled)
			return;
		if (gesture.phase == TouchPhase.Began) {
            // A new touch stops any scroll still fading from the last drag and ends the turn boost
            // at once. Both coroutines were started by name, so they can be stopped by name here.
            StopCoroutine("IStopScrollSpeed");
            StopCoroutine("INewIsland");
            f_Rotate_Speed = f_default_rot_speed;
        } else if (gesture.phase == TouchPhase.Ended || gesture.phase == TouchPhase.Canceled) {
			Vector2 idist = (gesture.endPoint - gesture.startPoint);
			// The horizontal drag is clamped to v_Max_Delta_Range, so a drag of 350 becomes 200.
			// It then fades to zero over IStopScrollSpeed's frames.
			StartCoroutine("IStopScrollSpeed", Mathf.Clamp(idist.x, v_Max_Delta_Range.x, v_Max_Delta_Range.y));
		}
		
		// A swipe also sends one immediate clamped scroll, on top of any fading tail started by
		// the release.
		if (gesture.type == CGesture.EType.swipe) {
			Vector2 idist = gesture.endPoint - gesture.startPoint;
			Scene_Manager.insta.m_current_manager.CheckBlock(Mathf.Clamp(idist.x, v_Max_Delta_Range.x, v_Max_Delta_Range.y));
		}
	}

    /// <summary>
    /// Each frame for about 0.35 s, sends CheckBlock the drag scaled from 1 down toward 0. A 200
    /// drag sends 200 first, then smaller values on each following frame.
    /// </summary>
    IEnumerator IStopScrollSpeed(float _speed) {
        for (float t = 0f; t < 1; t += (Time.deltaTime) / 0.35f)
        {
            float f_Touch_Speed = Mathf.Lerp(1f, 0f, t);
            Scene_Manager.insta.m_current_manager.CheckBlock(_speed * f_Touch_Speed);
            yield return null;
        }
	}

	/// <summary>
	/// Sets b_Targeting at once, so that Island_Select can read it on the next line without waiting
	/// for a physics trigger.
	/// </summary>
	public void VerifyIslandCollider(Collider col) {
		if (col == m_Target_Island.m_Collider)
			b_Targeting = true;
		else
			b_Targeting = false;
	}
	
	void OnTriggerEnter(Collider col) {
		// Only a collider tagged "GameController" that is the current target island's collider
		// counts. Passing over other islands leaves b_Targeting unchanged.
		if (col.CompareTag("GameController") && col == m_Target_Island.m_Collider) {
			b_Targeting = true;
		}
	}
	void OnTriggerExit(Collider col) {
		if (col.CompareTag("GameController") && col == m_Target_Island.m_Collider) {
			b_Targeting = false;
		}
	}
}
