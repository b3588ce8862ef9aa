/*
 * Registers with InputClass and, for taps inside its active zone, casts a ray up to 100 units from
 * the main camera through the touch start point. It presses the ButtonBase on the object hit on
 * m_ButtonLayer.
 */
using UnityEngine;

public class InputRaycast : TouchReceiver 
{
	Camera m_Camera;

	public LayerMask m_ButtonLayer;

	public override void Init()
	{
		base.Init();
		m_Camera = Camera.main;
		InputClass.insta.AddController(this);
	}

	public override void OnGesture(CGesture gesture)
	{
		base.OnGesture(gesture);
		if (!m_InZone) return;

		if (gesture.type == CGesture.EType.tap)
		{
			Ray ray = m_Camera.ScreenPointToRay(gesture.startPoint);
			RaycastHit hitInfo;
	
			if (Physics.Raycast(ray, out hitInfo, 100.0f, m_ButtonLayer))
			{	
				if (hitInfo.collider != null)
				{
					ButtonBase _button = hitInfo.collider.gameObject.GetComponent<ButtonBase>();
					// Действия происходят сразу 
					if (_button != null)
						_button.ButtonPressed();
				}
			}
		}
	}
}
