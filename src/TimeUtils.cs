/*
 * Formats a count of seconds as a zero-padded minutes:seconds string.
 */
using UnityEngine;

public class TimeUtils {
    public static string GetStringFromSecond(int seconds) {
        return GetStringFromSecond((float)seconds);
    }

    public static string GetStringFromSecond(float seconds) {
        // Anything under one second, negatives included, gives 00:00; fractions are dropped, so
        // 125.7 gives 02:05, and minutes past 99 are not capped.
        if (seconds < 1f) return "00:00";
        int minutes = (int)(seconds / 60);
        int restSeconds = (int)(seconds - minutes * 60);
        string minutesText = minutes.ToString();
        string secondsText = restSeconds.ToString();
        while (minutesText.Length < 2) minutesText = '0' + minutesText;
        while (secondsText.Length < 2) secondsText = '0' + secondsText;
        return minutesText + ':' + secondsText;
    }
}
