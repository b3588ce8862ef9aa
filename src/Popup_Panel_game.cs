/*
 * Opens and closes a popup panel through a TimeScale component, keeping the child buttons inactive
 * while the panel animates. EnablePanel shows the blocker and the object, plays a sound and starts
 * the scale. A coroutine reactivates the buttons 0.05 seconds after the scale time and can play a
 * particle system. DisablePanel cancels that coroutine, deactivates the buttons and starts the
 * reverse scale with auto-disable set. DisablePanelWithBlocker also hides the blocker shortly
 * before that scale ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_Panel_game : GameObj_Base
{
    public TimeScale m_TimeScale;
    public bool b_PS_at_end;
    public ParticleSystem m_PS;

    public ButtonBase[] m_childsButtons;       // Кнопки из иерархии

    public GameObject m_Blocker;       // Блокирующий объект

    public ESound a_On_Sound = ESound.Panel_On_Screen;    // проигрываемый звук при включении
    public ESound a_Off_Sound = ESound.Panel_Off_Screen;   // проигрываемый звук при отключении

    public Game_Manager m_Manager;

    // Инициализация
    public override void Init()
    {
		base.Init();

        m_TimeScale.m_AutoDisable = false;

        if (m_Blocker != null)
            m_Blocker.SetActive(false);
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        // Zero scale keeps the panel invisible after a reset until EnablePanel grows it.
        transf.localScale = Vector3.zero;

        // отключение кнопок из иерархии
        for (int i = 0; i < m_childsButtons.Length; ++i)
            m_childsButtons[i].b_activated = false;

        if (m_Blocker != null)
            m_Blocker.SetActive(false);
    }

    public void EnablePanel()
    {
        if (m_Blocker != null)
            m_Blocker.SetActive(true);

        // отключение кнопок из иерархии
        for (int i = 0; i < m_childsButtons.Length; ++i)
            m_childsButtons[i].b_activated = false;

        Obj.SetActive(true);

        if (gameObject.activeSelf)
            SoundManager.insta.PlaySound(a_On_Sound);

        // Auto-disable is cleared again in case an earlier DisablePanel set it.
        m_TimeScale.m_AutoDisable = false;
        m_TimeScale.StartScale();

        // The coroutine is started by name so DisablePanel can stop it with the same string.
        StartCoroutine("IDelayedScale");
    }

    IEnumerator IDelayedScale()
    {
        yield return new WaitForSeconds(m_TimeScale.m_TimeScale + 0.05f);
        
        // включение кнопок из иерархии
        for (int i = 0; i < m_childsButtons.Length; ++i)
            m_childsButtons[i].b_activated = true;

        if (b_PS_at_end && m_PS != null)
            m_PS.Play();
    }

    public void DisablePanel()
    {
        // Without this, a panel closed before its opening finished would have its buttons switched
        // back on by the pending coroutine.
        StopCoroutine("IDelayedScale");

        // отключение кнопок из иерархии
        for (int i = 0; i < m_childsButtons.Length; ++i)
            m_childsButtons[i].b_activated = false;

        m_TimeScale.m_AutoDisable = true;

        SoundManager.insta.PlaySound(a_Off_Sound);

        m_TimeScale.StartScale(false);
    }

    public void DisablePanelWithBlocker()
    {
        DisablePanel();
        
        if (m_Blocker != null)
            StartCoroutine(IDelayedBlocker());
    }

    IEnumerator IDelayedBlocker()
    {
        // The blocker goes 0.1 seconds before the scale time has passed; a 0.3 second scale hides
        // it after 0.2 seconds.
        yield return new WaitForSeconds(m_TimeScale.m_TimeScale - 0.1f);

        m_Blocker.SetActive(false);
    }
}
