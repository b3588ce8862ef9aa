/*
 * Horizontal slider that maps a touch inside a padded box around a bar sprite to a value from 0 to
 * 1. Init calls CalculateBounds, which fills both ranges. SetVolume and OnGesture then place the
 * handle and toggle the icons, and only OnGesture forwards the value to the target script.
 */
using UnityEngine;

public class SlideBar_Horizontal : TouchReceiver
{
	Camera m_Camera;

	public SpriteRenderer m_BoundsBar;
	public Transform m_Handler_tr;

	public GameObject n_Handler_On;

	public Vector3 slide_X_Range;
	public Rect slide_range;

	public LayerMask m_Bar_Mask;
	public Collider2D m_Bar_colider;

	public float f_volume;

	public GameObject m_Icon_on;
	public GameObject m_Icon_off;

	public MonoBehaviour m_Target_Script;
	public string m_Function;

	public override void Init () {
		base.Init();
		m_Camera = Camera.main;
		m_Icon_on.SetActive(true);
		m_Icon_off.SetActive(false);
		CalculateBounds ();
	}

	public void CalculateBounds () {
		if (m_BoundsBar == null)
			return;

		// z briefly holds 0.075, the half-height of the touch box, before it is replaced by the
		// bar width.
		slide_X_Range = new Vector3(m_BoundsBar.bounds.min.x, m_BoundsBar.bounds.max.x, 0.075f);
		float padding = 0.2f;
		// The Rect fields act as edges rather than a size: x is left, y top, width right and
		// height bottom, with 0.2 padding at each side.
		slide_range = new Rect(slide_X_Range.x - padding, m_BoundsBar.transform.position.y + slide_X_Range.z
			, slide_X_Range.y + padding, m_BoundsBar.transform.position.y - slide_X_Range.z);
		// Example: a bar from -1 to 1 gives z = 2, so SetVolume(0.5) puts the handle at x = 0.
		slide_X_Range.z = slide_X_Range.y - slide_X_Range.x;
	}

	public void SetVolume (float value) {
		f_volume = value;
		m_Handler_tr.position = new Vector3(slide_X_Range.x + f_volume * slide_X_Range.z, m_Handler_tr.position.y, m_Handler_tr.position.z);

		m_Icon_on.SetActive(f_volume != 0);
		m_Icon_off.SetActive(f_volume == 0);
		n_Handler_On.SetActive(f_volume != 0);
	}

	public override void OnGesture (CGesture gesture) {
		Vector3 pos = m_Camera.ScreenToWorldPoint(gesture.endPoint);
		if (slide_range.x <= pos.x && pos.x <= slide_range.width && slide_range.y >= pos.y && pos.y >= slide_range.height){
			pos.x = Mathf.Clamp(pos.x, slide_X_Range.x, slide_X_Range.y);

			f_volume = (pos.x - slide_X_Range.x) / slide_X_Range.z;

			m_Handler_tr.position = new Vector3(slide_X_Range.x + f_volume * slide_X_Range.z, m_Handler_tr.position.y, m_Handler_tr.position.z);

			m_Icon_on.SetActive(f_volume != 0);
			m_Icon_off.SetActive(f_volume == 0);

			n_Handler_On.SetActive(f_volume != 0);

			// With RequireReceiver, Unity logs an error if the target has no method named
			// m_Function.
			if (m_Target_Script != null)
				m_Target_Script.SendMessage(m_Function, f_volume, SendMessageOptions.RequireReceiver);
		}
	}
}
