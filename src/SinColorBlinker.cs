/*
 * Blinks one sprite between m_Color1 and m_Color2 along the sine of a steadily growing angle. Play
 * resets the angle and can schedule deactivation of the object or of the sprite. It also sets a
 * stop angle after i_disableBlinkCounter full cycles. When LateUpdate passes that angle,
 * StopBlinking restores the colour, can activate another object and can deactivate this one.
 */
using UnityEngine;
using System.Collections;

// Отвечает за мигание в тумане войны
public class SinColorBlinker : GameObj_Base
{
    public SpriteRenderer m_render;

    Color m_Color;
    public Color m_Color1, m_Color2;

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

        m_Color = m_render.color;
        // At -90 degrees the sine is -1, so every blink starts exactly at m_Color1.
        yAngle = -90;
    }

    // Запуск при ресете
    public override void Init_AtStart()
    {
        m_enabled = false;
        m_render.color = m_Color;
    }

    // Вкл/выкл огонь для запуска/прекращения мигания
    public void Play()
    {
        yAngle = -90f;
        m_render.color = m_Color;
        m_render.enabled = true;

        if (f_disableAfter > 0f)
            StartCoroutine(IDelayedDisable());

        if (f_disableSpriteAfter > 0f)
            StartCoroutine(IDelayedDisableSprite());

        if (i_disableBlinkCounter > 0)
            f_needAngle = yAngle + i_disableBlinkCounter * 360;

        m_enabled = true;
    }

    public void Stop()
    {
        // Stopping also cancels any pending delayed disables.
        StopAllCoroutines();

        m_render.color = m_Color;
        m_enabled = false;
    }

    // Обновление на кадру
    void LateUpdate () 
    {
        if (!m_enabled)
            return;

        float d_t = Time.deltaTime;

        yAngle += d_t * f_ColorSpeed;
        // The sine is mapped from -1..1 into 0..1 for Lerp.
        m_render.color = Color.Lerp(m_Color1, m_Color2, Mathf.Sin(Mathf.Deg2Rad * yAngle) * 0.5f + 0.5f);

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
        m_render.enabled = false;
    }

    void StopBlinking()
    {
        StopAllCoroutines();
        m_enabled = false;
        m_render.color = m_Color;

        if (m_Enable_Obj_At_End != null)
            m_Enable_Obj_At_End.SetActive(true);

        if (b_disableBlink_Obj)
            gameObject.SetActive(false);
    }
}
