/*
 * Base for scene objects. Init caches the GameObject and Transform in Obj and transf, marks the
 * object inited and clears m_enabled, so subclasses must run it before using those fields; the
 * other virtual methods are empty hooks for subclasses to override.
 */
using UnityEngine;

public class GameObj_Base : MonoBehaviour
{
	public bool m_enabled;
	protected bool m_inited;

	[HideInInspector]
	public GameObject Obj;
	[HideInInspector]
	public Transform transf;

	public Vector3 m_Offset;
	public Vector3 m_Offset_HealthBar;

	public virtual void Init()
	{
		Obj = gameObject;
		transf = transform;
		m_inited = true;
		m_enabled = false;
	}

	public virtual void Init_AtStart() { }

	public virtual void Spawn() { }

	public virtual void Spawn(Vector2 _pos) { }

	public virtual void Spawn(Vector3 _pos, int _layer) { }

	public virtual void Spawn(Vector3 _pos) { }

	public virtual void Spawn(Transform _parent, int _layer) { }

	public virtual void Touched() { }

	public virtual void Complite() { }

	public virtual void Complite(float _value) { }

	public virtual void Complite(int _value) { }

	public virtual void Complite(bool _value) { }

	public virtual void SetFloat(float _value) { }
}
