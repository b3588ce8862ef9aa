/*
 * Adjusts an object's world x during play to fit the screen's aspect ratio. Depending on
 * useAspectScale, Init either moves x toward the centre when the screen is narrower than the
 * designed ratio, or pins x to a screen point chosen by m_Anchor through the main camera.
 */
using UnityEngine;



[ExecuteInEditMode]
public class xCorrection : MonoBehaviour {

	public TextAnchor m_Anchor;
    public bool useAspectScale = true;
	
    public void Init(){
		// Returns outside Play mode, so the edit-mode attribute leaves scene positions untouched.
		if (!Application.isPlaying)
			return;

        if (useAspectScale)
            XposCorrection();
        else
            XposCorrection2();
    }

	public virtual void XposCorrection () {
        float designed_kx = 1.77875f;
        float screen_kx = (float)Screen.width / (float)Screen.height;
        // On a 4:3 screen the ratio is about 1.334, so x 3 becomes about 2.25; screens at or above
        // the designed ratio leave x alone.
        float correction_kx = designed_kx / screen_kx;

		if (correction_kx >1) {
			Vector3 v = transform.position;
			v.x /= correction_kx;
			transform.position = v;

		}
	}

    /// <summary>
    /// Only the Upper and Middle anchors are handled. y and z are kept, and any other anchor leaves
    /// the position unchanged.
    /// </summary>
    public void XposCorrection2() {
        if (m_Anchor == TextAnchor.UpperLeft) // 0 - левая сторона
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x, transform.position.y, transform.position.z);

        else if (m_Anchor == TextAnchor.UpperCenter) // 1 - x посередине 
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x, transform.position.y, transform.position.z);

        else if (m_Anchor == TextAnchor.UpperRight) // 2 - правая сторона
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, transform.position.y, transform.position.z);


        else if (m_Anchor == TextAnchor.MiddleLeft) // 3 -  y посередине left
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0)).x, transform.position.y, transform.position.z);

        else if (m_Anchor == TextAnchor.MiddleCenter) // 4 -  центр
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0)).x, transform.position.y, transform.position.z);

        else if (m_Anchor == TextAnchor.MiddleRight) // 5 -  y посередине right
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, 0)).x, transform.position.y, transform.position.z);
    }
}
