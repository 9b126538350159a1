using UnityEngine;

public class ScoreUtils
{
	/// <summary>
	/// The score the Win popup shows: 99990 less 465 per rounded second, never under 1000, e.g. 10.4 s
	/// gives 95340.
	/// </summary>
	public static float GetScoreFromTime(float time)
	{
		float score = 99990 - 3 * 155 * Mathf.Round(time);
		if (score < 1000)
		{
			score = 1000;
		}
		return score;
	}
}
