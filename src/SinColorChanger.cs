using UnityEngine;

// Отвечает за смену цвета спрайта по синусу
public class SinColorChanger : GameObj_Base
{
    public bool b_Autostart;
    public SpriteRenderer m_render;    // Ссылка на спрайт

    float yAngle;       // Угол для синуса

    float sinAngle;

    public bool b_SystemTimer;
    public Vector2 v_StartAngle = Vector2.zero;
    public Vector2 v_Speed = new Vector2(100,200);
    
    float ySpeed = 1f;	// Скорость смены цвета
    
    Color _color1, _color2; // Цвета, между которыми идет смена

    // Инициализация
    public override void Init()
    {
		base.Init();

        // The alpha swings between 0 and 1 while RGB stays at the sprite's starting colour.
        _color1 = m_render.color;
        _color1.a = 0;
        _color2 = m_render.color;
        _color2.a = 1;

        // A random start angle and speed keep many copies out of step.
        yAngle = UnityEngine.Random.Range(v_StartAngle.x, v_StartAngle.y);
        ySpeed = UnityEngine.Random.Range(v_Speed.x, v_Speed.y);

        if (b_Autostart)
            Play();
    }

    // Вкл/выкл, для запуска/остановки смены цвета
    public void Play()
    {
        SetEnable(true);
    }

    public void Stop()
    {
        SetEnable(false);
    }

    void SetEnable(bool value)
    {
        m_enabled = value;
    }

    // Обновление на кадру
    void LateUpdate()
    {
        if (!m_enabled)
            return;

        float d_t = b_SystemTimer ? Time.deltaTime : Find.dt;

        // The angle is in degrees, so speed is degrees per second; e.g. 180 gives one full fade
        // cycle every 2 seconds.
        yAngle += d_t * ySpeed;
        sinAngle = Mathf.Sin(yAngle * Mathf.Deg2Rad);
        // (sin + 1) / 2 maps -1..1 onto the 0..1 blend weight.
        m_render.color = Color.Lerp(_color1, _color2, (sinAngle + 1) / 2f);
  
    }
}
