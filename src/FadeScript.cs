using UnityEngine;

// Вспомогательный класс для обработки плавного затухания спрайта
public class FadeScript : MonoBehaviour
{
    [HideInInspector]
    public SpriteRenderer m_render;        // Ссылка на спрайт
    public AnimationCurve m_curve;      // Локальная ссылка для кривой плавного изменения прозрачности
    public Transform m_collider_transf;
    public BoxCollider m_collider;      // Ссылка на коллайдер
    Color m_Color;                      // Локальная ссылка для цвета
    float f_default_z_pos;              // Запомненная позиция по Z в начале игры

    [HideInInspector]
    public float t;                     // Длительность эффекта

    public bool m_active;               // Флаг активности обработки эффекта

    MonoBehaviour m_Receiver;           // Объект, вызывающий обработку эффекта
    string m_Func;                      // Вызываемая функция

    float f_alpha;                      // Локальная переменная для альфы
    float f_targetAlpha;               // Локальная переменная для конечной альфы

    CTimer t_Timer = new CTimer();

    // Задать обратный вызов
    public void AddCBFunc(MonoBehaviour _receiver, string _func)
    {
        m_Receiver = _receiver;
        m_Func = _func;
    }

    // Вызов обратного вызова
    public void RunCB()
    {
        if (m_Receiver != null)
        {
            // RequireReceiver logs an error when the receiver has no method named m_Func.
            m_Receiver.SendMessage(m_Func, SendMessageOptions.RequireReceiver);
        }

        if (m_Color.a <= 0.05f)
        {
            // Отключение спрайта
            m_render.enabled = false;
        }
    }

    // Очистка обратного вызова
    public void ClearCB()
    {
        m_Receiver = null;
    }

    // Сброс записанной координаты по Z
    public void SetDefaultZ()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, f_default_z_pos);
    }

    // Инициализация
    public void Init(float _alpha)
    {
        m_render = transform.GetComponent<SpriteRenderer>();        // Ссылка на спрайт
        m_Color = m_render.color;
        m_Color.a = _alpha;
        m_render.color = m_Color;

        if (m_Color.a <= 0.05f)
        {
            // Отключение спрайта
            m_render.enabled = false;
        }

        f_default_z_pos = transform.position.z;     // Запись начальной координаты
    }

    // Запуск эффекта со сдвигом по Z
    public void StartFade(float _targetAlpha, float _time, float _Zoffset)
    {
        // The Z shift stays after the fade; SetDefaultZ puts back the Z recorded in Init.
        transform.position += new Vector3(0f, 0f, _Zoffset);
        StartFade(_targetAlpha, _time);
    }
    /// <summary>
    /// The _curve argument is not used; m_curve is always the one applied.
    /// </summary>
    public void StartFade(float _targetAlpha, float _time, AnimationCurve _curve)
    {
        // Включение спрайта и коллайдера
        m_render.enabled = true;

        m_collider.enabled = true;

        // The fade starts from the current alpha, so a fade started mid-way carries on smoothly
        // from where it is.
        f_alpha = m_Color.a;
        f_targetAlpha = _targetAlpha;
        t_Timer.Start(_time);
    }
    // Запуск эффекта
    public void StartFade(float _targetAlpha, float _time)
    {
        // Включение спрайта и коллайдера
        m_render.enabled = true;

        m_collider.enabled = true;


        f_alpha = m_Color.a;
        f_targetAlpha = _targetAlpha;
        t_Timer.Start(_time);
    }

    void Update()
    {
        if (t_Timer.active)
        {
            if (t_Timer.Update(Time.deltaTime))
            {
                // On finish the exact target alpha is written so the value never stops a step
                // short of it.
                m_Color.a = f_targetAlpha;
                m_render.color = m_Color;

                // Alpha at or below 0.05 counts as invisible; the sprite and collider are switched
                // off so it is not drawn or hit.
                if (m_Color.a <= 0.05f)
                {
                    // Отключение спрайта и коллайдера
                    m_render.enabled = false;
                    m_collider.enabled = false;
                }

                // The callback runs after the final alpha is applied and is not cleared here, so
                // it fires again on the next fade unless ClearCB is called.
                RunCB();

                return;
            }
            else
            {
                // The curve is evaluated on the lerped alpha value, not on time, so m_curve maps
                // alpha to alpha and should cover the range the fades use.
                m_Color.a = m_curve.Evaluate(Mathf.Lerp(f_alpha, f_targetAlpha, t_Timer.w));
                m_render.color = m_Color;
            }
        }
    }
}
