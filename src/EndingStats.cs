/*
 * Holds the play time handed over by GameManager and formats it as rich text for the credits,
 * leaving out hours when they are zero. For 0h 1m 5s it gives "1 minute 5 seconds " after the
 * coloured label.
 */
using UnityEngine;

public class EndingStats : MonoBehaviour
{
    int hours;
    int minutes;
    int seconds;

    public void SetTime(int h, int m, int s)
    {
        hours = h;
        minutes = m;
        seconds = s;
    }

    public string GetTime()
    {
        string hs = "";
        if (hours > 0)
        {
            hs = hours.ToString() + " " + (hours != 1 ? "hours" : "hour") + " ";
        }

        string ms = minutes.ToString() + " " + (minutes != 1 ? "minutes" : "minute") + " ";
        string ss = seconds.ToString() + " " + (seconds != 1 ? "seconds" : "second") + " ";
        return "<color=#00E0FF>Time:</color> " + hs + ms + ss; 
    }
}
