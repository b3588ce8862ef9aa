/*
 * Serializable data holders for button message parameters and a transform with two z positions.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CButton_Prm
{
	public int _int;
	public float _float;
	public string _string;
	
	public EUpgrade _upgrade;
}

[System.Serializable]
public class C_Transf_z {
	public Transform _transf;
	public Vector2 _zPos;
	
	public C_Transf_z(Transform _tr, float _zOffset) {
		_transf = _tr;
		// _zPos.x keeps the current local z and _zPos.y that z plus the offset; the one-argument
		// constructor uses an offset of -1.
		_zPos = new Vector2(_tr.localPosition.z, _tr.localPosition.z + _zOffset);		
	}
	
	public C_Transf_z(Transform _tr) {
		_transf = _tr;
		_zPos = new Vector2(_tr.localPosition.z, _tr.localPosition.z - 1f);		
	}	
}

public class my_Classes {

}
