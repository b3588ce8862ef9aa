/*
 * Animates the menu aircraft. Init records its local scale and x position, which the flight curves
 * scale and offset, so it must run before FlyOn or FlyAway. Each flight disables the aircraft
 * button, sets the start pose and sprite, shows the object and runs IMove. IMove drives position,
 * z rotation and scale along the fly-in or fly-away curves, then reports Complite("Fly", true or
 * false) to the current manager. SetSprite picks the body, shadow and rotor objects from
 * m_AirSprites, either by the player's current aircraft type or by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Harrier_Menu : GameObj_Base 
{
    public CAirSprite[] m_AirSprites;
    public SpriteRenderer m_AirRender;
    public SpriteRenderer m_AirRender_Shadow;

    public ButtonBase m_Button;
    private Vector3 v_default_scale;

    public AnimationCurve m_Fly_On_X;
    public AnimationCurve m_Fly_On_Y;
    public AnimationCurve m_Fly_On_Angle;
    public AnimationCurve m_Fly_On_Scale;

    public AnimationCurve m_Fly_Away_X;
    public AnimationCurve m_Fly_Away_Y;
    public AnimationCurve m_Fly_Away_Angle;
    public AnimationCurve m_Fly_Away_Scale;

    private float _startX;

    public EAircraftType m_Type;

    public MovePointToPoint m_Mover;

    public float f_Fly_On_time = 1f;
    public float f_Fly_Off_time = 1f;
    /// <summary>
    /// Angle curve values are multiplied by this to get degrees: a curve value of 0.5 gives 17
    /// degrees about z.
    /// </summary>
    public float f_angle_koef = 34;

    public AudioClip m_FlyOn_sound;

    public override void Init()
    {
        base.Init();
        v_default_scale =  transf.localScale;
        _startX = transf.localPosition.x;
    }

    public override void Init_AtStart()
    {
        Obj.SetActive(false);
        m_Button.b_activated = false;
    }

    public void FlyOn()
    {
        m_Button.b_activated = false;
        transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(0) + _startX, m_Fly_On_Y.Evaluate(0), transf.localPosition.z);
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(0) * f_angle_koef));
        // Scale curves multiply the scale stored by Init, so a value of 1 keeps the editor scale.
        transf.localScale = m_Fly_On_Scale.Evaluate(0) * v_default_scale;
        SetSprite();
        Obj.SetActive(true);
        // The fly sound is played only for the fly-in; FlyAway plays none.
        SoundManager.insta.PlaySound(m_FlyOn_sound);
        StartCoroutine(IMove(true));
    }
    public void FlyAway()
    {
        m_Button.b_activated = false;
        transf.localPosition = new Vector3(m_Fly_Away_X.Evaluate(0) + _startX, m_Fly_Away_Y.Evaluate(0), transf.localPosition.z);
        transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_Away_Angle.Evaluate(0) * f_angle_koef));
        transf.localScale = m_Fly_Away_Scale.Evaluate(0) * v_default_scale;
        SetSprite();
        Obj.SetActive(true);
        StartCoroutine(IMove(false));
    }

    public void SetSprite()
    {

        // Every entry's rotor objects are switched off first, so only the selected entry's rotors
        // end up active.
        for (int i = 0; i < m_AirSprites.Length; i++)
        {
            if (m_AirSprites[i]._rotors.Length > 0)
            {
                for (int k = 0; k < m_AirSprites[i]._rotors.Length; k++)
                {
                    m_AirSprites[i]._rotors[k].SetActive(false);
                }
            }
        }


        for (int i = 0; i < m_AirSprites.Length; i++)
        {
            // The first entry whose type equals the player's current aircraft wins. With no match
            // the sprites stay as they were and no rotors are on.
            if (m_AirSprites[i]._type == Global.player_current_aircraft)
            {
                m_AirRender.sprite = m_AirSprites[i]._sprite;
                m_AirRender_Shadow.sprite = m_AirSprites[i]._shadow;

                if (m_AirSprites[i]._rotors.Length > 0)
                {
                    for (int k = 0; k < m_AirSprites[i]._rotors.Length; k++)
                    {
                        m_AirSprites[i]._rotors[k].SetActive(true);
                    }
                }
                break;
            }
        }

    }

    public void SetSprite(int _aircraft)
    {

        for (int i = 0; i < m_AirSprites.Length; i++)
        {
            if (m_AirSprites[i]._rotors.Length > 0)
            {
                for (int k = 0; k < m_AirSprites[i]._rotors.Length; k++)
                {
                    m_AirSprites[i]._rotors[k].SetActive(false);
                }
            }
        }


        for (int i = 0; i < m_AirSprites.Length; i++)
        {
            // Selection here is by array index. An index outside the array leaves the sprites
            // unchanged, with every rotor off.
            if (i == _aircraft)
            {
                m_AirRender.sprite = m_AirSprites[i]._sprite;
                m_AirRender_Shadow.sprite = m_AirSprites[i]._shadow;

                if (m_AirSprites[i]._rotors.Length > 0)
                {
                    for (int k = 0; k < m_AirSprites[i]._rotors.Length; k++)
                    {
                        m_AirSprites[i]._rotors[k].SetActive(true);
                    }
                }
                break;
            }
        }

    }
    IEnumerator IMove(bool _On)
    {
        // Duration comes from f_Fly_On_time or f_Fly_Off_time; with 1 s at 60 fps, t rises by
        // about 0.017 per frame.
        for (float t = 0; t < 1f; t += Time.deltaTime / (_On ? f_Fly_On_time : f_Fly_Off_time))
        {
            if (_On)
            {
                transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(t) + _startX, m_Fly_On_Y.Evaluate(t), transf.localPosition.z);
                transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(t) * f_angle_koef));
                transf.localScale = m_Fly_On_Scale.Evaluate(t) * v_default_scale;
            }
            else
            {
                transf.localPosition = new Vector3(m_Fly_Away_X.Evaluate(t) + _startX, m_Fly_Away_Y.Evaluate(t), transf.localPosition.z);
                transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_Away_Angle.Evaluate(t) * f_angle_koef));
                transf.localScale = m_Fly_Away_Scale.Evaluate(t) * v_default_scale;
            }
            yield return null;
        }
        // The loop ends on the last t below 1, so the final pose is set from the curves at 1.
        if (_On)
        {
            transf.localPosition = new Vector3(m_Fly_On_X.Evaluate(1f) + _startX, m_Fly_On_Y.Evaluate(1f), transf.localPosition.z);
            transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_On_Angle.Evaluate(1) * f_angle_koef));
            transf.localScale = m_Fly_On_Scale.Evaluate(1) * v_default_scale;
        }
        else
        {
            transf.localPosition = new Vector3(m_Fly_Away_X.Evaluate(1f) + _startX, m_Fly_Away_Y.Evaluate(1f), transf.localPosition.z);
            transf.rotation = Quaternion.Euler(new Vector3(0, 0, m_Fly_Away_Angle.Evaluate(1) * f_angle_koef));
            transf.localScale = m_Fly_Away_Scale.Evaluate(1) * v_default_scale;
        }


        // The current manager decides what follows: true means the aircraft has flown in, false
        // that it has flown away.
        if (_On)
        {
            Scene_Manager.insta.m_current_manager.Complite("Fly", true);
        }
        else
        {
            Scene_Manager.insta.m_current_manager.Complite("Fly", false);
        }
    }
}
