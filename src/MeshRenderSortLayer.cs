/*
 * Copies the sorting layer name and order onto a mesh renderer once at Start, in the editor as
 * well, then disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshRenderSortLayer : MonoBehaviour
{
    public MeshRenderer    m_render;
    public int             m_sortLayer;
    public string           m_layer = "Default";

    void Start()
    {
        m_render.sortingLayerName = m_layer;
        m_render.sortingOrder = m_sortLayer;

        enabled = false;
    }
}
