/*
 * Counts frame time upward toward a timeout: each Update adds Time.deltaTime only while elapsed
 * time is at most TimeOutTime, so elapsed time can pass the timeout by one frame before the state
 * turns inactive.
 */
using UnityEngine;

public class CountDownTimer
{
    public enum TIMER_STATE{TIMER_ACTIVE,TIMER_INACTIVE}
    float StartTimer;//or you can use it as elapsed time
    float TimeOutTime;
    TIMER_STATE  currstate;
    public CountDownTimer(float TImeOuntTime)
    {
        StartTimer=0.0f;
        TimeOutTime = TImeOuntTime;
        currstate = TIMER_STATE.TIMER_ACTIVE;
    }
    public void Update()
    {
        if(StartTimer<=TimeOutTime)
            currstate = TIMER_STATE.TIMER_ACTIVE;
        else
            currstate = TIMER_STATE.TIMER_INACTIVE;
        if(currstate == TIMER_STATE.TIMER_ACTIVE)
            StartTimer+=Time.deltaTime;
    }
    public TIMER_STATE GetTimerState
    {
        get{return currstate;}
    }
    public float GetElapsedTime
    {
        get{return StartTimer;}
    }
    /// <summary>
    /// Only elapsed time is cleared here; the next Update sets the state back to active.
    /// </summary>
    public void Reset()
    {
        StartTimer=0.0f;
    }
}
