using System;
using UnityEngine;

/// <summary>
/// Counts seconds down on the game's frames and runs onTimerFinish once at zero.
/// </summary>
public class GiftTimer : MonoBehaviour
{
	public float seconds = 5f;
	public Action onTimerFinish;
	private bool finished;

	void Update()
	{
		if (finished)
		{
			return;
		}
		seconds -= Time.deltaTime;
		if (seconds > 0f)
		{
			return;
		}
		finished = true;
		if (onTimerFinish != null)
		{
			onTimerFinish();
		}
	}
}
