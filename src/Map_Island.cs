/*
 * Represents one map island with its level and the smoke that covers it. At start, the smoke shows
 * only while the player's island level has not passed this island's level. StopHide makes the
 * living smoke drift away and die out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Map_Island : GameObj_Base {
	public ELevel m_Level;
    public ParticleSystem[] m_Smoke;
	ParticleSystem.Particle[] _p;
	public Collider m_Collider;
	
	public override void Init() {
		base.Init();
		// Sized from the first smoke system's maximum particle count, this one buffer is reused by
		// StopHide for every smoke system.
		_p = new ParticleSystem.Particle[m_Smoke[0].main.maxParticles];
	}
	
	public override void Init_AtStart() {
		for (int i = 0; i < m_Smoke.Length; i ++) {
			ParticleSystem.VelocityOverLifetimeModule C = m_Smoke[i].velocityOverLifetime;
			C.enabled = false;
		}
		
		for (int i = 0; i < m_Smoke.Length; i ++) {
			m_Smoke[i].gameObject.SetActive(Global.player_island_level <= (int)m_Level);
		}
	}
	
	public void StopHide() {
		for (int i = 0; i < m_Smoke.Length; i ++) {
			m_Smoke[i].Stop();
			ParticleSystem.VelocityOverLifetimeModule C = m_Smoke[i].velocityOverLifetime;
			C.enabled = true;
			int NumParticlesAlive = m_Smoke[i].GetParticles(_p);
			for (int j = 0; j < NumParticlesAlive; j++) {
                _p[j].startLifetime = 2f;
                // Caps each live particle at 2 seconds, so all of the smoke is gone within about 2
                // seconds. A particle with 0.5 s left keeps its 0.5 s.
                _p[j].remainingLifetime = Mathf.Min(_p[j].remainingLifetime, 2f);
			}
			m_Smoke[i].SetParticles(_p, NumParticlesAlive);
		}
	}
}
