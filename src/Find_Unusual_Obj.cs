/*
 * When b_Find is ticked in the Inspector, collects the particle systems whose renderer uses
 * m_search_mat as its shared material into m_found_systems and logs both counts.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode ()]
public class Find_Unusual_Obj : MonoBehaviour
{
    public bool b_Find;

    ParticleSystem[] m_systems;
    public Material m_search_mat;

    public List<ParticleSystem> m_found_systems = new List<ParticleSystem>();

    void Update ()
    {
        if (b_Find)
        {
            // Clearing the flag first makes the search run once per tick rather than every frame.
            b_Find = false;
            FindParticles();
        }
    }
	
    void FindParticles ()
    {
        m_systems = Resources.FindObjectsOfTypeAll<ParticleSystem>();
        print("renders_"+m_systems.Length);

        m_found_systems.Clear();


        foreach (ParticleSystem rend in m_systems)
        {
            ParticleSystemRenderer render = rend.GetComponent<ParticleSystemRenderer>();
            
            // This is a reference comparison, so a null m_search_mat matches renderers without a
            // material.
            if (render.sharedMaterial == m_search_mat)
                m_found_systems.Add(rend);
        }
        print("searched_"+m_found_systems.Count);
    }
}
