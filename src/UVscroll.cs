/*
 * Scrolls this renderer's main texture offset over time at scrollSpeedX/Y per second, shifted by
 * Xoffset/Yoffset.
 */
using UnityEngine;

public class UVscroll : MonoBehaviour {

    public MeshRenderer m_MeshRender;

    public float Xoffset = 0;
    public float Yoffset = 0;

    public float scrollSpeedX = 0.5F;
    public float scrollSpeedY = 0.5F;
   
    void Start()
    {
    
    }

    void Update()
    {
        float offsetX = Time.time * scrollSpeedX + Xoffset;
        float offsetY = Time.time * scrollSpeedY + Yoffset;

        // Reading .material creates a per-renderer material instance, so objects sharing the
        // material don't scroll.
        m_MeshRender.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
}
