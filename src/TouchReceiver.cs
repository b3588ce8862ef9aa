using UnityEngine;

/// <summary>
/// Base for input listeners. activeZone holds fractions of the screen; 0,0,0.5,1 is the left half.
/// </summary>
public class TouchReceiver : GameObj_Base
{	//Если актиная зона будет постоянно меняться то надо 
	//перенести прсчет резолюции в метод OnGesture
	public Rect activeZone;
	protected Rect m_Resolution;
	protected bool m_InZone;

	public override void Init()
	{
		base.Init();
		// Computed once, so later changes to the screen size or activeZone are not picked up.
		m_Resolution = new Rect(Screen.width * activeZone.x, Screen.height * activeZone.y,
								Screen.width * activeZone.width, Screen.height * activeZone.height);
	}

	public virtual void Initilization()
	{
		Obj.SetActive(true);
		InputClass.insta.AddController(this);
	}

	/// <summary>
	/// Disabling unregisters, so Initilization has to run again to get gestures.
	/// </summary>
	void OnDisable()
	{
		if (InputClass.insta)
			InputClass.insta.RemoveController(this);
	}

	public virtual void OnGesture(CGesture gesture)
	{
		// Uses the current point, so a drag out of the zone stops counting mid-gesture.
		m_InZone = m_Resolution.Contains(gesture.endPoint);
	}
}
