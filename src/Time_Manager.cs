/*
 * Holds the game's countdown timers and the saved shop and sound settings. CTimer counts curTime
 * down from time while active and keeps w as the elapsed fraction. CLerpTimer also tracks val,
 * which moves from a to b along w. Time_Manager restores shop buttons and volumes from PlayerPrefs
 * in Load_Progress, then ticks the 5-coin cooldown timer each LateUpdate and re-enables that shop
 * button when the timer finishes.
 */
using UnityEngine;
using System;

// Coundowns in game:
[Serializable]
public class CTimer
{
    // enable counting:
    public bool active;

    //time > 0 - countdown, time < 0.count up, time = 0 - no limits
    public float time;
    protected float curTime;
    public float w;

    public CTimer(float set_time, bool need_start)
    {
        if (need_start)
            Start(set_time);
        else
        {
            time = set_time;
            Stop();
        }
    }

    public CTimer(float set_time)
    {
        Start(set_time);
    }

    public CTimer()
    {
        time = 0f;
        Stop();
    }

    public float GetCurTime { get { return curTime; } }

    public virtual void SetTime(float set_time)
    {
        time = set_time;
        curTime = set_time;
        w = 0f;
    }

    public virtual void StartContinue(float set_time, float _w)
    {
        time = set_time;
        // Resumes partway through: curTime keeps only the unfinished share, e.g. set_time 4 and _w
        // 0.25 give curTime 3, so w continues from 0.25.
        curTime = set_time * (1f - _w);
        w = _w;
        active = true;
    }

    public virtual void Start(float set_time)
    {
        active = true;
        time = set_time;
        curTime = set_time;
        w = 0f;
    }

    public virtual void Start()
    {
        // A negative stored time leaves the timer inactive and does not reset curTime or w.
        active = time >= 0;

        if (active)
        {
            curTime = time;
            w = 0f;
        }
    }

    public virtual void Stop()
    {
        active = false;
        // A curTime of -1 marks a stopped timer; GetCurTime reports it as is.
        curTime = -1;
    }

    public virtual bool Update(float dt)
    {
        if (active)
        {
            curTime -= dt;
            // Elapsed fraction, e.g. time 2 and curTime 1.5 after a 0.5 step give w 0.25.
            w = 1f - curTime / time;

            // The test is strictly below zero, so landing exactly on 0 finishes one frame later;
            // true is returned once, since active is cleared in the same step.
            if (curTime < 0)
            {
                w = 1f;

                active = false;
                return true;
            }
        }

        return false;
    }
}

// timer to run lerp:
public class CLerpTimer : CTimer
{
    public float a;
    public float b;
    public float val;

    public CLerpTimer(float set_a, float set_b, float set_time, bool need_start)
        : base(set_time, need_start)
    {
        a = set_a;
        b = set_b;
    }

    public CLerpTimer(float set_a, float set_b, float set_time)
        : base(set_time)
    {
        a = set_a;
        b = set_b;
    }

    public override void Start(float set_time)
    {
        base.Start(set_time);

        // val starts at a so readers see the start value before the first Update.
        val = a;
    }

    public override void Start()
    {
        base.Start();

        val = a;
    }

    public override void Stop()
    {
        base.Stop();
    }

    public override bool Update(float dt)
    {
        if (active)
        {
            curTime -= dt;
            w = 1f - curTime / time;
            // Mathf.Lerp clamps w to 0..1, so val stays between a and b during the run.
            val = Mathf.Lerp(a, b, w);

            if (curTime < 0.0)
            {
                // On finishing, val snaps to b even if the last step overshot.
                val = b;
                w = 1f;

                active = false;
                return true;
            }
        }
        
        return false;
    }
}

public class Time_Manager : GameObj_Base
{
    // 5 coins sale:
    public CTimer t_Adv_5coin = new CTimer();

    /// <summary>
    /// Reads the saved int time of the last 5-coin purchase and subtracts it from the current int
    /// time. With a restore time of 3600 and 1000 elapsed, the timer runs for 2600 and the button
    /// stays locked. With no saved time, the button is enabled at once.
    /// </summary>
    public void Load_Progress()
    {
        if (PlayerPrefs.HasKey(Global.Adv_5coin_string))
        {
            // int time of last purchase:
            int last_time = PlayerPrefs.GetInt(Global.Adv_5coin_string);
            // get current time:
            int cur_time = Scene_Manager.insta.GetCurrentTimeInt();

            // delta time:
            int time = cur_time - last_time;

            // compare time to diff for buy:
            if (time >= Global.Adv_5coin_restore_time) Shop_Panel.insta.Adv_5coins_button(true);
            else Start_Adv_5coin(Global.Adv_5coin_restore_time - time);
        }
        else
        {
            Shop_Panel.insta.Adv_5coins_button(true);
        }

        Shop_Panel.insta.NoAds_button(Global.noAds_purchased);

        // activate - deactivate "prophet" button:
        if (PlayerPrefs.HasKey(Global.Prophet_string))
        {
            // A stored 1 passes false and turns the button off; any other value, or no key, turns
            // it on.
            Shop_Panel.insta.Prophet_button(PlayerPrefs.GetInt(Global.Prophet_string) == 1 ? false : true);
        }
        else
        {
            Shop_Panel.insta.Prophet_button(true);
        }

        // activate - deactivate "Alies" button:
        if (PlayerPrefs.HasKey(Global.Allias_string))
        {
            Shop_Panel.insta.Allies_button(PlayerPrefs.GetInt(Global.Allias_string) == 1 ? false : true);
        }
        else
        {
            Shop_Panel.insta.Allies_button(true);
        }

        // music volume:
        if (PlayerPrefs.HasKey(Global.str_MusicVolume))
             { Global.f_Music_volume = PlayerPrefs.GetFloat(Global.str_MusicVolume); }
        else { Global.f_Music_volume = 1f; PlayerPrefs.SetFloat(Global.str_MusicVolume, 1f); }

        // sound volume:
        if (PlayerPrefs.HasKey(Global.str_SoundVolume))
             { Global.f_Sound_volume = PlayerPrefs.GetFloat(Global.str_SoundVolume); }
        else { Global.f_Sound_volume = 1f; PlayerPrefs.SetFloat(Global.str_SoundVolume, 1f); }
    }

    // Start timer for 5 coins:
    public void Start_Adv_5coin(float _deltaTime)
    {
        // run timer to allow buy 5 coins:
        t_Adv_5coin.Start(_deltaTime);

        // lock buy 5 coins button:
        Shop_Panel.insta.Adv_5coins_button(false);
    }

    // Update time managment:
    void LateUpdate()
    {
        // delta time:
        float _dt = Time.deltaTime;

        // if 5 coins timer is running, count time until they can be bought again:
        if (t_Adv_5coin.active)
        {
            // Update returns true only on the step the countdown ends, so the button is re-enabled
            // once per cooldown.
            if (t_Adv_5coin.Update(_dt))
            {
                // enable button adv_5coins:
                Shop_Panel.insta.Adv_5coins_button(true);
            }
        }   
    }
}
