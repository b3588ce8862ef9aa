/*
 * Slides a panel between its mover's two points and keeps the child buttons inert while it moves.
 * EnablePanel shows the blocker, starts the forward move with auto-disable off, and a coroutine
 * wakes the buttons once the move time has passed. DisablePanel silences the buttons, can play an
 * end animation, then sends the mover back with auto-disable on. m_enabled records the direction
 * of the last move, and Complite passes it to the master script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallDown_Panel : GameObj_Base {

	public ESound 			a_On_Sound=ESound.Panel_On_Screen;
	public ESound 			a_Off_Sound=ESound.Panel_Off_Screen;
	public MovePointToPoint m_Mover;
	public bool b_Move_Scale_X;
    public bool b_PS_at_end;
    public ParticleSystem m_PS;
	public ButtonBase[]		m_childsButtons;

	public Animator			m_Animator;
	public float			f_animation_pause;
	public GameObject		m_Blocker;
	public GameObj_Base		m_Master_script;

	public override void Init (){
		base.Init ();
		if (m_Blocker != null) {
			m_Blocker.SetActive (false);
		}
	}

	public override void Init_AtStart (){
		// Resets to the first point with inert buttons before hiding, so the first EnablePanel
		// starts from a known state.
		transf.position = m_Mover.m_Point1.position;
		for (int i = 0; i < m_childsButtons.Length; i++) {
			m_childsButtons [i].b_activated = false;
		}			
		if (m_Blocker != null) {
			m_Blocker.SetActive (false);
		}
		Obj.SetActive (false);
	}

	public void EnablePanel (GameObj_Base _manager){
		m_Master_script = _manager;
		EnablePanel ();
	}

    public void EnablePanel() {
        if (m_Blocker != null) {
            m_Blocker.SetActive(true);
        }
        for (int i = 0; i < m_childsButtons.Length; i++) {
            m_childsButtons[i].b_activated = false;
        }

        Obj.SetActive(true);

        if (m_Animator != null)
            m_Animator.SetTrigger("tr_idle");

        if (gameObject.activeSelf && a_On_Sound != ESound.none)
            SoundManager.insta.PlaySound(a_On_Sound);

        // With auto-disable off, the panel stays visible after it arrives; DisablePanel turns it
        // back on for the return trip.
        m_Mover.b_AutoDisable = false;
        m_enabled = true;
        m_Mover.Play(true, b_Move_Scale_X);

        if (Obj.activeInHierarchy)
            StartCoroutine("IDelayedScale");
    }

	IEnumerator IDelayedScale(){
		// The extra 0.05 s lets the move finish first: with f_move_time 1 the buttons wake at 1.05
		// s.
		yield return new WaitForSeconds (m_Mover.f_move_time + 0.05f);
		for (int i = 0; i < m_childsButtons.Length; i++) 
			m_childsButtons [i].b_activated = true;

        if (b_PS_at_end && m_PS != null)
            m_PS.Play();
	}

	public void DisablePanel(){
		StartCoroutine("IDelayedDisable");
	}

	IEnumerator IDelayedDisable(){
		for (int i = 0; i < m_childsButtons.Length; i++) {
			m_childsButtons [i].b_activated = false;
		}

		if(m_Animator != null){
			m_Animator.SetTrigger("tr_end");
			yield return new WaitForSeconds (f_animation_pause);

		}
		m_Mover.b_AutoDisable = true;
        SoundManager.insta.PlaySound(a_Off_Sound);
		m_enabled = false;
		m_Mover.Play(false, b_Move_Scale_X);

		if(m_Blocker != null){
			// Hides the blocker 0.1 s before the return move ends, e.g. at 0.9 s for a move time
			// of 1.
			yield return new WaitForSeconds (m_Mover.f_move_time - 0.1f);
			m_Blocker.SetActive (false);
		}
	}


	public override void Complite (){
		if (m_Animator != null) {
			StartCoroutine ("IComplite");
		} else if (m_Master_script != null) {
			m_Master_script.Complite (m_enabled);
		}
	}

	IEnumerator IComplite(){
		// The start animation plays only after the panel has been shown; after a hide the master
		// is told at once.
		if(m_enabled){
			m_Animator.SetTrigger("tr_start");

			yield return new WaitForSeconds (f_animation_pause);
		}
		if (m_Master_script != null) {
			m_Master_script.Complite (m_enabled);
		}
	}
}
