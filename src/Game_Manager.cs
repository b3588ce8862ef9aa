/*
 * Base class for the screen and game managers that Scene_Manager moves between. Init_AtStart
 * registers the instance as Scene_Manager's current manager, resets the play and back flags, and
 * calls Init_AtStart on every GameObj_Base in m_all_GameObj. BackButton stops looping sounds,
 * blocks control, hides the back button, then after time_back seconds switches from this object to
 * m_Previous_GameManager. Most other virtual methods are empty hooks for subclasses to override.
 */
using UnityEngine;
using System.Collections;

public class Game_Manager : MonoBehaviour
{
    public int i_Game_Number;

    [HideInInspector]
    public bool b_Playing;
    protected bool m_back_buttom_pressed;
    protected bool m_inited;

    public bool b_SwitchScene = true;
    public CFingerPrms[] m_Help_Fingers;
    public GameObj_Base[] m_all_GameObj;

    public Player_script m_Player;
    [SerializeField]
    public SpriteRenderer boundsMapSprite;

    [HideInInspector]
    public GameObject m_Previous_GameManager;
    public bool b_BackButtonAtStart = true;
    public float time_back = 0.75f;
    public float time_start = 1f;
    public float time_fade = 1f;

    //===========================//
    public virtual void Init()
    {
        m_inited = true;
    }

    public virtual void Init_AtStart(MonoBehaviour _script)
    {
        // Cancels a back-switch coroutine still pending from an earlier session, so the scene
        // cannot switch away right after being restarted.
        StopAllCoroutines();
        Scene_Manager.insta.m_current_manager = this;
        Scene_Manager.insta.BackGameButton(this);

        // When b_BackButtonAtStart is false, the back-to-menu button is not shown here.
        if (b_BackButtonAtStart)
        {
            Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetOn(true);
        }

        b_Playing = false;
        m_back_buttom_pressed = false;
        for (int i = 0; i < m_all_GameObj.Length; i++)
        {
            m_all_GameObj[i].Init_AtStart();
        }
    }

   
    public virtual void ActivateControl()
    { }

    public virtual void StartGame()
    { }

    public virtual void BackButton()
    {
        // Set for the rest of this session; Init_AtStart clears it.
        m_back_buttom_pressed = true;
        SoundManager.insta.StopSoundLoop();
        SoundManager.insta.StopSoundLoop_2();
        Scene_Manager.insta.BlockControlCollider(true, this);
        StartCoroutine(BackToChooseGameDelayed());
    }

    IEnumerator BackToChooseGameDelayed()
    {
        Scene_Manager.insta.m_UI_manager.but_BackToMenu.GetAway(true);
        // With the default 0.75, the switch to m_Previous_GameManager happens 0.75 seconds after
        // the button press.
        yield return new WaitForSeconds(time_back);
        Scene_Manager.insta.SwitchScene(gameObject, m_Previous_GameManager);
    }

    public virtual void DisableManager()
    { }

    public virtual void FinishGame()
    {
        // Control is blocked and play stops before the finishing sound is played.
        Scene_Manager.insta.BlockControlCollider(true, this);
        b_Playing = false;
        SoundManager.insta.PlaySound(ESound.s_Magic_1);
    }

    public virtual void Pause()
    { }

    public virtual void UnPause()
    { }

    public virtual void Next()
    { }

    public virtual void Aircraft_Destroyed(EEnemyType _type)
    { }

    public virtual void CheckGarageButtons()
    { }

    public virtual void CheckBlock(bool value)
    { }
    public virtual void CheckBlock(float value)
    { }
    public virtual void SetAircraft(int value)
    { 
    }
    /// <summary>
    /// Callback through which child objects report a result under a label; Options_manager passes
    /// "Options".
    /// </summary>
    public virtual void Complite(string _string, bool _value)
    { }
}
