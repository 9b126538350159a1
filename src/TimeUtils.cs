using UnityEngine;

public class TimeUtils {
    public static string GetStringFromSecond(int seconds) {
        return GetStringFromSecond((float)seconds);
    }

    public static string GetStringFromSecond(float seconds) {
        // Anything under one second, negatives included, shows as 00:00.
        if (seconds < 1f) return "00:00";
        // 125.7 gives 02:05; 6000 gives 100:00.
        int minutes = (int)(seconds / 60);
        int restSeconds = (int)(seconds - minutes * 60);
        string s1 = minutes.ToString();
        string s2 = restSeconds.ToString();
        while (s1.Length < 2) s1 = '0' + s1;
        while (s2.Length < 2) s2 = '0' + s2;
        return s1 + ':' + s2;
    }
}
