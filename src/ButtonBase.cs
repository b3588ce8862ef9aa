/*
 * A button that plays a scale animation from an AnimationCurve when it appears or is pressed, then
 * notifies a receiver. ButtonPressed plays a sound, choosing at random between two clips when both
 * are set, and starts ScalingButton. ScalingButton disables the collider, scales over the given
 * time, waits m_AfterScaleDelay and re-enables the collider. It calls ReceiveFunc before or after
 * all that, depending on m_receiveAtEnd. ReceiveFunc sends the named message, with m_params if
 * m_send_params is set, and spawns the linked object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonBase: GameObj_Base  
{
	/// <summary>
	/// Scale captured in Init; every curve value multiplies it, so a curve value of 1 means the
	/// authored size.
	/// </summary>
	private Vector3 v_defaultScale;
	
	private Collider m_col;
	private Collider2D m_col2d;

	private TimeScale m_TimeScale;
	
 	public SpriteRenderer m_Spr_Render;
 	public SpriteRenderer[] m_Spr_Renders;
 	
	public AnimationCurve m_curveActivate;
	public AnimationCurve m_curvePress;
	
	public bool m_blockControl;
	
	[SerializeField]
	public MonoBehaviour m_receiver;
	[SerializeField]
	public string m_function;
	[SerializeField]
	public bool m_send_params;
	[SerializeField]
	public CButton_Prm m_params;
	
	[SerializeField]
	public GameObj_Base m_gameObj_receiver_spawn;	
	
	public AudioClip a_Sound;
	public AudioClip a_Sound_2;
			
	public bool b_activated = true;
	public float m_timeActivated = 0.75f;
	public float m_timePressed = 0.5f;
	public bool m_receiveAtEnd  = true;
	
	public bool m_restore_scale = true;
	
	public float m_AfterScaleDelay = 0.2f;
	
	public override void Init() {
		base.Init();
		v_defaultScale = transf.localScale;
		
		m_col = GetComponent<Collider>();
		if (m_col == null) {
		  // The 2D collider is looked up only when there is no 3D collider, and ScalingButton
		  // toggles whichever one was found.
		  m_col2d = GetComponent<Collider2D>();	
		}
		
		m_TimeScale = GetComponent<TimeScale>();
	}

	public virtual void ButtonEnable(bool value) {
		Obj.SetActive(value);
	}	
	
	public virtual void ButtonActivated() {
		float CurrentScale = m_curveActivate.Evaluate(0f);

		transform.localScale = new Vector3(v_defaultScale.x * CurrentScale, v_defaultScale.y * CurrentScale, v_defaultScale.z * CurrentScale);
		
		ButtonEnable(true);
		StartCoroutine(ScalingButton(m_curveActivate, m_timeActivated, false));
	}

	public virtual void ButtonPressed() {
		// Presses are ignored while b_activated is false or the object is inactive.
		if (!b_activated) { return; }
		if (Obj.activeSelf) {
			if (a_Sound != null) {
				if (a_Sound_2 == null) {
					SoundManager.insta.PlaySound(a_Sound);
				} else {
					SoundManager.insta.PlaySound(Random.value > 0.5f ? a_Sound : a_Sound_2);
				}
			}
			
			if (m_TimeScale != null) { m_TimeScale.Stop_Immediately(); }
			StartCoroutine(ScalingButton(m_curvePress, m_timePressed, true));
		}
	}

	/// <summary>
	/// t runs from 0 to 1 in steps of deltaTime / _time, so a 0.5 s press at 60 fps takes about 30
	/// frames. The collider stays off the whole time, so repeated hits are blocked while the button
	/// animates.
	/// </summary>
	public IEnumerator ScalingButton(AnimationCurve _curve, float _time, bool _notify) {
		if (m_blockControl) {
			Scene_Manager.insta.BlockControlCollider(true, this);
		}

		if (m_col != null) {
			m_col.enabled = false;
		} else {
			m_col2d.enabled = false;
		}

		if (!m_receiveAtEnd) {
			ReceiveFunc(_notify);
		}
		
		float _Scale = _curve.Evaluate(0f);
		transf.localScale = new Vector3(v_defaultScale.x * _Scale, v_defaultScale.y * _Scale, v_defaultScale.z * _Scale);
		
		float t = 0f;
		while (t < 1f) {		
			float CurrentScale = _curve.Evaluate(t);
			transf.localScale = new Vector3(v_defaultScale.x * CurrentScale, v_defaultScale.y * CurrentScale, v_defaultScale.z * CurrentScale);
			
			yield return null;
			t += Time.deltaTime / _time;
		}

		yield return new WaitForSeconds(m_AfterScaleDelay);
		
		// Without m_restore_scale the button keeps the last scale the curve produced, taken at a t
		// just below 1.
		if (m_restore_scale) {
			transf.localScale = v_defaultScale;
		}

		if (m_col != null) {
			m_col.enabled = true;
		} else {
			m_col2d.enabled = true;
		}
		
		if (m_receiveAtEnd) {
			ReceiveFunc(_notify);
		}
	}
	
	
	private void ReceiveFunc(bool _notify) {
		// ButtonActivated passes _notify as false, so only presses reach the receiver or spawn the
		// linked object.
		if (_notify && m_receiver != null && m_function != null)  {
			if (!m_send_params) {
				m_receiver.SendMessage(m_function, SendMessageOptions.DontRequireReceiver);
			} else {
				m_receiver.SendMessage(m_function, m_params, SendMessageOptions.DontRequireReceiver);
			}
		} 
		
		if (_notify && m_gameObj_receiver_spawn != null) {
			m_gameObj_receiver_spawn.Spawn();
		}	
	}
}
