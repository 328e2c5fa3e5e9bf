/*
 * Counts down the modifier duration, setting GameController.instance.modifier on Begin and
 * clearing it once time reaches zero or below.
 */
using UnityEngine;
using System.Collections;

public class TimerModifier : MonoBehaviour {

	public float time;
	public float maxTime;

	public float GetTime()
	{
		return time;
	}
	public void SetTime(int t)
	{
		time = t;
        maxTime = t;
	}

	IEnumerator StartTimer(float _time)
	{
		while(time > 0)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		End();
	}

	public void Begin(float _time)
	{
		Debug.Log("Begin Modifer");
		GameController.instance.modifier = true;
		time = _time;
		// Stops any running countdown first, so calling Begin again restarts from the new time.
		StopAllCoroutines();
		StartCoroutine(StartTimer(_time));
	}

	public void End()
	{
		Debug.Log("End Modifer");
		GameController.instance.modifier = false;
	}
}
