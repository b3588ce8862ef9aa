/*
 * Publishes static per-frame time values that other scripts read. dts is the real seconds elapsed
 * since the last frame. dt and dtf are Unity's delta scaled by timeMultiplierPause, and tt sums
 * dt. SuspendGame and ResumeGame set isGameSuspended and restart one shared timer. Update then
 * ramps the multiplier from 1 toward 0, or from 0 back to 1, as that timer's w value advances. The
 * timer is stepped with real time, so the ramp keeps going even as it slows game time.
 */
using UnityEngine;

public class Find : MonoBehaviour
{
    static public float timeMultiplierPause = 1f;

    static public float dts;
    static public float dt;
    static public float dtf;
    static public float tt;
    [HideInInspector]
    static public Vector3 hiddenPoint = new Vector3(8888,8888,0f);

    float m_LastRealTime;
    // Инициализация
    public void Awake()
    {
        tSuspendGame = new CTimer();
    }

    // Параметры паузы на время
    CTimer tSuspendGame;
    public bool isGameSuspended;    // Флаг, показывающий, что пауза реально наступила (true) или уже закончилась (false)

    // Инициализация
    public void Init()
    {
        tSuspendGame = new CTimer();

        m_LastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Real time is used rather than Time.deltaTime so the ramp is not slowed by the multiplier
        // it drives. If Init was never called, m_LastRealTime is still zero and the first dts
        // covers all time since startup.
        dts = Time.realtimeSinceStartup - m_LastRealTime;
        m_LastRealTime = Time.realtimeSinceStartup;

        // Обработка состояния паузы на время
        if (isGameSuspended)
        {
            if (tSuspendGame.active)
            {
                if (tSuspendGame.Update(dts))
                {
                    // When the suspend timer finishes, the multiplier stays at 0 and freezes dt
                    // and dtf until ResumeGame starts the reverse ramp.
                    timeMultiplierPause = 0f;
                }
                else
                {
                    timeMultiplierPause = 1f - tSuspendGame.w;
                }
            }
        }
        else
        {
            if (tSuspendGame.active)
            {
                if (tSuspendGame.Update(dts))
                {
                    timeMultiplierPause = 1f;
                }
                else
                {
                    // While resuming, the multiplier follows w directly, the mirror of the 1 - w
                    // used while suspending.
                    timeMultiplierPause = tSuspendGame.w;
                }
            }
        }

        // At a multiplier of 0, dt is 0 and tt stops growing, so anything timed by Find.dt pauses
        // while code using Time.deltaTime keeps running.
        dt = Time.deltaTime * timeMultiplierPause;
        tt += dt;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so dtf is the scaled physics
        // step.
        dtf = Time.deltaTime * timeMultiplierPause;
    }

    // Пауза
    public void SuspendGame(float override_time)
    {
        isGameSuspended = true;

        // If the timer does not exist yet, only the flag changes and no ramp runs.
        if (tSuspendGame != null)
            tSuspendGame.Start(override_time);
    }

    // Отмена паузы
    public void ResumeGame(float override_time)
    {
        isGameSuspended = false;

        if (tSuspendGame != null)
            tSuspendGame.Start(override_time);
    }
}
