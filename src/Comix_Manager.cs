/*
 * Steps through a comic made of pages, each a set of line objects and an ordered list of panels.
 * Init_AtStart hides everything and resets both counters. ActivateControl shows the current page's
 * lines and spawns its current panel, and each panel's Complite leads back here through Next.
 * After a page's last panel the Next button appears, and the page turns when NextFrame runs,
 * either called directly or 1.75 s after the button is ready. The fader then fades out,
 * NextFrame_2 swaps pages and fades back in with ActivateControl as callback; after the last page
 * the scene switches to map selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CCFrames
{
    public GameObject[] _Lines;
    public Comix_Frame[] _Frames;

}
 public class Comix_Manager : Game_Manager 
{
    public CCFrames[] m_Pages;

    public int i_Page_Counter, i_Frame_Counter;

    public ButtonBase m_Button_Next;

    public SinColorBlinker[] m_button_blinkers;

    public override void Init()
    {
        base.Init();
        m_Button_Next.Obj.SetActive(false);
    }

    public override void Init_AtStart(MonoBehaviour _script)
    {
        base.Init_AtStart(_script);

        i_Page_Counter = 0;
        i_Frame_Counter = 0;
        for (int i = 0; i < m_Pages.Length; i++)
        {
            for (int j = 0; j < m_Pages[i]._Lines.Length; j++)
            {
                m_Pages[i]._Lines[j].SetActive(false);
            }

            for (int j = 0; j < m_Pages[i]._Frames.Length; j++)
            {
                m_Pages[i]._Frames[j].Obj.SetActive(false);
            }
           
        }
        m_Button_Next.Obj.SetActive(false);
    }

    public override void ActivateControl()
    {

        for (int i = 0; i < m_Pages[i_Page_Counter]._Lines.Length; i++)
        {
            m_Pages[i_Page_Counter]._Lines[i].SetActive(true);
        }
        m_Pages[i_Page_Counter]._Frames[i_Frame_Counter].Spawn();
    }
    public override void Next()
    {
        i_Frame_Counter++;
        // For example, with three panels, the Next that follows panel index 2 makes the counter 3,
        // which ends the page.
        if (i_Frame_Counter >= m_Pages[i_Page_Counter]._Frames.Length) //Next буктон, замена страниц
        {
            StartCoroutine("IDelay_NextButtonActivating");
        }
        else
        {
            m_Pages[i_Page_Counter]._Frames[i_Frame_Counter].Spawn();
        }

    }

    IEnumerator IDelay_NextButtonActivating()
    {
        yield return new WaitForSeconds(time_start);
        m_Button_Next.ButtonActivated();
        // This waits for the button's own activation time plus 0.05 s before the blinkers start
        // and input is unblocked.
        yield return new WaitForSeconds(m_Button_Next.m_timeActivated + 0.05f);
        for (int i = 0; i < m_button_blinkers.Length; i++)
        {
            m_button_blinkers[i].Play();
        }

        Scene_Manager.insta.BlockControlCollider(false, this);

        yield return new WaitForSeconds(1.75f);
        NextFrame();
    }

    public void NextFrame()
    {
        // Stopping by name works because the coroutine was started by name. It keeps the 1.75 s
        // auto-advance from firing a second time after a direct call.
        StopCoroutine("IDelay_NextButtonActivating");
        // Touched goes to the page's last panel.
        m_Pages[i_Page_Counter]._Frames[m_Pages[i_Page_Counter]._Frames.Length - 1].Touched();
        for (int i = 0; i < m_button_blinkers.Length; i++)
        {
            m_button_blinkers[i].Stop();
        }


        if (i_Page_Counter >= m_Pages.Length - 1)
        {
            Scene_Manager.insta.SwitchScene(gameObject, Scene_Manager.insta.m_Map_Selection);
        }
        else
        {
            Scene_Manager.insta.m_fader.AddCBFunc(this, "NextFrame_2");
            Scene_Manager.insta.m_fader.StartFade(1f, time_fade);
        }

    }

    public void NextFrame_2()
    {
        for (int i = 0; i < m_Pages[i_Page_Counter]._Lines.Length; i++)
        {
            m_Pages[i_Page_Counter]._Lines[i].SetActive(false);
        }

        for (int i = 0; i < m_Pages[i_Page_Counter]._Frames.Length; i++)
        {
            m_Pages[i_Page_Counter]._Frames[i].Obj.SetActive(false);
        }

        i_Page_Counter++;
        i_Frame_Counter = 0;

        m_Button_Next.Obj.SetActive(false);
        Scene_Manager.insta.m_fader.AddCBFunc(this, "ActivateControl");

        Scene_Manager.insta.m_fader.StartFade(0f, time_fade);
    }

    public override void DisableManager()
    {
        m_Button_Next.Obj.SetActive(false);
    }


}
