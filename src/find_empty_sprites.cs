/*
 * When b_Find is ticked in the Inspector, lists the SpriteRenderers with no sprite assigned in
 * m_empty_renders.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode ()]
public class find_empty_sprites : MonoBehaviour
{
    public bool b_Find;
    SpriteRenderer[] m_renders;
    public List<SpriteRenderer> m_empty_renders = new List<SpriteRenderer>();

	void Start ()
    {
		
	}

    void Update ()
    {
        if (b_Find)
        {
            // Resetting the flag keeps the search to one run per tick.
            b_Find = false;
            FindSprites();
        }
    }

    void FindSprites ()
    {
        // FindObjectsOfTypeAll also returns inactive objects and assets, not only active scene
        // objects.
        m_renders = Resources.FindObjectsOfTypeAll<SpriteRenderer>();

        m_empty_renders.Clear();

        foreach (SpriteRenderer sprite in m_renders)
        {
            if(sprite.sprite == null)
                m_empty_renders.Add(sprite);
        }
    }
}
