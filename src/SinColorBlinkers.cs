/*
 * Blinks every sprite in m_render together on one sine, between m_Color1 and either m_Color2 or
 * m_Color3 as b_use_Color2 chooses. Init takes the rest colour from the first sprite, so the array
 * needs at least one element. A reset restores that colour and autostarts if asked. Play
 * re-enables all sprites, schedules optional delayed disables and sets a stop angle after
 * i_disableBlinkCounter cycles. LateUpdate checks that angle and hands the end to StopBlinking.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
// Отвечает за мигание в тумане войны
public class SinColorBlinkers : GameObj_Base
{
    public bool b_Autostart;
    public bool b_Collect;
    public SpriteRenderer[] m_render;

    Color m_Color;
    public Color m_Color1, m_Color2, m_Color3;

    public bool b_use_Color2 = true;
    public float f_ColorSpeed = 100f;
    float yAngle;
    public float f_disableAfter;
    public float f_disableSpriteAfter;
    float f_needAngle = -11111f;
    public int i_disableBlinkCounter;
    public bool b_disableBlink_Obj;
    public GameObject m_Enable_Obj_At_End;

    // Инициализация
    public override void Init()
    {
		base.Init();

        // The first sprite's colour becomes the rest colour for the whole group, so all sprites
        // start and end identical.
        m_Color = m_render[0].color;
        yAngle = -90;

        for (int i = 0; i < m_render.Length; ++i)
            m_render[i].color = m_Color;
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        m_enabled = false;

        for (int i = 0; i < m_render.Length; ++i)
            m_render[i].color = m_Color;

        if (b_Autostart)
            Play();
    }

    // Вкл/выкл огонь для запуска/прекращения мигания
    public void Play()
    {
        yAngle = -90f;

        for (int i = 0; i < m_render.Length; ++i)
        {
            m_render[i].color = m_Color;
            m_render[i].enabled = true;
        }

        if (f_disableAfter > 0f)
            StartCoroutine(IDelayedDisable());

        if (f_disableSpriteAfter > 0f)
            StartCoroutine(IDelayedDisableSprite());

        if (i_disableBlinkCounter > 0)
            f_needAngle = yAngle + i_disableBlinkCounter * 360;

        m_enabled = true;
    }

    public void Play(bool _use_color2)
    {
        // The chosen colour persists for later calls to plain Play.
        b_use_Color2 = _use_color2;
        Play();
    }


    public void Stop()
    {
        StopAllCoroutines();

        for (int i = 0; i < m_render.Length; ++i)
            m_render[i].color = m_Color;

        m_enabled = false;
    }

    // Обновление на кадру
    void LateUpdate()
    {
        if (!m_enabled)
            return;

        float d_t = Time.deltaTime;

        yAngle += d_t * f_ColorSpeed;

        for (int i = 0; i < m_render.Length; ++i)
        {
            // Both branches share one phase, so changing b_use_Color2 mid-blink swaps the colour
            // without shifting the timing.
            if (b_use_Color2)
                m_render[i].color = Color.Lerp(m_Color1, m_Color2, Mathf.Sin(Mathf.Deg2Rad * yAngle) * 0.5f + 0.5f);
            else
                m_render[i].color = Color.Lerp(m_Color1, m_Color3, Mathf.Sin(Mathf.Deg2Rad * yAngle) * 0.5f + 0.5f);
        }

        // With a counter of 0 this check is skipped and blinking runs until Stop or a delayed
        // disable.
        if (i_disableBlinkCounter > 0 && f_needAngle <= yAngle)
            StopBlinking();
    }

    IEnumerator IDelayedDisable()
    {
        yield return new WaitForSeconds(f_disableAfter);
        gameObject.SetActive(false);
    }

    IEnumerator IDelayedDisableSprite()
    {
        yield return new WaitForSeconds(f_disableSpriteAfter);

        // The sprites are hidden, but LateUpdate keeps writing their colours while blinking stays
        // on.
        for (int i = 0; i < m_render.Length; ++i)
            m_render[i].enabled = false;
    }
    /// <summary>
    /// Unlike Stop, which only restores colours, this also activates m_Enable_Obj_At_End and can
    /// deactivate the object.
    /// </summary>
    public void StopBlinking()
    {
        StopAllCoroutines();
        m_enabled = false;

        for (int i = 0; i < m_render.Length; ++i)
            m_render[i].color = m_Color;

        if (m_Enable_Obj_At_End != null)
            m_Enable_Obj_At_End.SetActive(true);

        if (b_disableBlink_Obj)
            gameObject.SetActive(false);
    }
}
