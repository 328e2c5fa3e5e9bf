/*
 * Counts down a constant-shield duration in a coroutine, setting
 * GameController.instance.constantShield on Begin and clearing it when time reaches zero. Begin
 * stops any running countdown first, so a second call restarts from the new time instead of
 * running two timers.
 */
using UnityEngine;
using System.Collections;

public class TimerConstantShield : MonoBehaviour
{
    public float time;
    
    public float GetTime()
    {
        return time;
    }
    public void SetTime(int t)
    {
        time = t;

        Debug.Log("Time");
    }

    IEnumerator StartTimer(float _time)
    {
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        End();
    }

    public void Begin(float _time)
    {
        Debug.Log("Begin Shield");
        GameController.instance.constantShield = true;
        time = _time;
        StopAllCoroutines();
        StartCoroutine(StartTimer(_time));
    }

    public void End()
    {
        Debug.Log("End Shield");
        GameController.instance.constantShield = false;
    }
}
