/*
 * Drives a day-night sky from the machine's wall clock. Each frame Update turns the local time
 * into minutes since midnight and picks one of nine consecutive minute windows. The window sets
 * the renderer's material floats _Blend1, _Blend2 and _Blend3 and the global fog colour. Steady
 * windows pin the blends and use one fog colour, while the four transition windows ramp a single
 * blend and lerp the fog between two of the four fog colours. The windows are disjoint and cover 0
 * to 1439, so exactly one branch runs per frame, and it publishes its state through the static
 * currentDayTime.
 */
using System;
using UnityEngine;

public class DayCicle : MonoBehaviour
{
    public enum DayTime
    {
        midnight,
        midnight_To_Morning,
        morning,
        morning_To_Day,
        day,
        day_To_Afternoon,
        afternoon,
        afternoon_To_Midnight,
    }

    /// <summary>
    /// Static, so it is shared by every instance and readable without a reference; it holds
    /// whatever the last Update to run wrote.
    /// </summary>
    public static DayTime currentDayTime;

    #region Private variables
    /// <summary>
    /// Read from the clock once each frame, so the hour and the minute come from the same moment.
    /// </summary>
    private DateTime now = DateTime.Now;
    #endregion

    #region Public variables

    public float currentHour;

    public float totalMinutes;
    public float currentMinute;
    public float startPercentage;
    public float currentPercentage;

    public float second;
    public float totalSeconds;
    public float currentSecond;

    public Color fogMidnight;
    public Color fogMorning;
    public Color fogDay;
    public Color fogAfternoon;

    public Color currentColor;

    public float currentStartSecond;
    public float endSecond;
    public float newCurrentPercentage;
    public float textureLerp;
    #endregion

    #region Update sky & clouds rotation
    // Update is called once per frame
    void Update()
    {
        now = DateTime.Now;
        currentHour = now.Hour;

        totalMinutes = 60 * 24;
        // Minutes since midnight, from 0 to 1439; at 14:25 this is 25 + 14 * 60 = 865, which falls
        // in the 12:00-15:00 window.
        currentMinute = now.Minute + (currentHour * 60);

        startPercentage = ((currentMinute - 1) / totalMinutes);
        currentPercentage = currentMinute / totalMinutes;

        #region Time: From 24.00 - 05:00
        // All three blends are zeroed here, so anything a transition window left behind is
        // cleared.
        if (currentMinute >= 0 && currentMinute < 300)
        {
            currentDayTime = DayTime.midnight;
            GetComponent<Renderer>().material.SetFloat("_Blend1", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend2", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend3", 0);
            RenderSettings.fogColor = fogMidnight;
            textureLerp = 0;
        }
        #endregion
        #region Time: From 05.00 - 07:00
        if (currentMinute >= 300 && currentMinute < 420)
        {
            // The label stays midnight for this whole ramp and only becomes morning at 07:00.
            currentDayTime = DayTime.midnight;

            float startMinute = currentMinute - 300;
            float totalMinutes = 420 - 300;

            float startSecond = (startMinute - 1f);
            float endSecond = (startMinute);

            float currentStartSecond = startSecond / totalMinutes;
            float currentEndSecond = endSecond / totalMinutes;

            // This is the fraction of the window elapsed, one minute behind. At 06:00 startMinute
            // is 60, so the bounds are 59/120 ≈ 0.492 and 60/120 = 0.5, and lerping by one frame's
            // deltaTime (about 0.016) gives ≈ 0.492. The value steps once per clock minute, from
            // about -0.008 at 05:00 to about 0.983 at 06:59.
            textureLerp = Mathf.Lerp(currentStartSecond, currentEndSecond, Time.deltaTime);
            // Only _Blend1 is written here; _Blend2 and _Blend3 keep their previous values, which
            // are 0 after the midnight window but the material's existing values if the app starts
            // inside this window.
            GetComponent<Renderer>().material.SetFloat("_Blend1", textureLerp);
            RenderSettings.fogColor = (Color.Lerp(fogMidnight, fogMorning, textureLerp));
            // currentColor is refreshed only in the four transition windows; the steady windows
            // leave it at the last blended colour.
            currentColor = RenderSettings.fogColor;
        }
        #endregion
        #region Time: From 07:00 - 10:00
        if (currentMinute >= 420 && currentMinute < 600)
        {
            currentDayTime = DayTime.morning;
            GetComponent<Renderer>().material.SetFloat("_Blend1", 1);
            GetComponent<Renderer>().material.SetFloat("_Blend2", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend3", 0);
            RenderSettings.fogColor = fogMorning;
            textureLerp = 0;
        }
        #endregion
        #region Time: From 10:00 - 12:00
        if (currentMinute >= 600 && currentMinute < 720)
        {
            currentDayTime = DayTime.morning;
            // _Blend1 is held at 1 while _Blend2 ramps from about 0 to about 0.98 between 10:00
            // and 11:59.
            GetComponent<Renderer>().material.SetFloat("_Blend1", 1);

            float startMinute = currentMinute - 600;
            float totalMinutes = 720 - 600;

            float startSecond = (startMinute - 1f);
            float endSecond = (startMinute);

            float currentStartSecond = startSecond / totalMinutes;
            float currentEndSecond = endSecond / totalMinutes;

            textureLerp = Mathf.Lerp(currentStartSecond, currentEndSecond, Time.deltaTime);
            GetComponent<Renderer>().material.SetFloat("_Blend2", textureLerp);
            RenderSettings.fogColor = (Color.Lerp(fogMorning, fogDay, textureLerp));
            currentColor = RenderSettings.fogColor;
        }
        #endregion
        #region Time: From 12:00 - 15:00
        if (currentMinute >= 720 && currentMinute < 900)
        {
            currentDayTime = DayTime.day;
            GetComponent<Renderer>().material.SetFloat("_Blend1", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend2", 1);
            GetComponent<Renderer>().material.SetFloat("_Blend3", 0);
            RenderSettings.fogColor = fogDay;
            textureLerp = 0;
        }
        #endregion
        #region Time: From 15:00-17:00
        if (currentMinute >= 900 && currentMinute < 1020)
        {
            currentDayTime = DayTime.day;
            // The same pattern one step later: _Blend2 is held at 1, _Blend3 ramps, and _Blend1
            // keeps the 0 written by the 12:00-15:00 window.
            GetComponent<Renderer>().material.SetFloat("_Blend2", 1);

            float startMinute = currentMinute - 900;
            float totalMinutes = 1020 - 900;

            float startSecond = (startMinute - 1f);
            float endSecond = (startMinute);

            float currentStartSecond = startSecond / totalMinutes;
            float currentEndSecond = endSecond / totalMinutes;

            textureLerp = Mathf.Lerp(currentStartSecond, currentEndSecond, Time.deltaTime);
            GetComponent<Renderer>().material.SetFloat("_Blend3", textureLerp);
            RenderSettings.fogColor = (Color.Lerp(fogDay, fogAfternoon, textureLerp));
            currentColor = RenderSettings.fogColor;
        }
        #endregion
        #region Time: From 17.00-20.00
        if (currentMinute >= 1020 && currentMinute < 1200)
        {
            currentDayTime = DayTime.afternoon;
            GetComponent<Renderer>().material.SetFloat("_Blend1", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend2", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend3", 1);
            RenderSettings.fogColor = fogAfternoon;
            textureLerp = 0;
        }
        #endregion
        #region Time: From 20.00-22.00
        if (currentMinute >= 1200 && currentMinute < 1320)
        {
            currentDayTime = DayTime.afternoon;
            GetComponent<Renderer>().material.SetFloat("_Blend3", 1);

            float startMinute = currentMinute - 1200;
            float totalMinutes = 1320 - 1200;

            float startSecond = (startMinute - 1f);
            float endSecond = (startMinute);

            float currentStartSecond = startSecond / totalMinutes;
            float currentEndSecond = endSecond / totalMinutes;

            textureLerp = Mathf.Lerp(currentStartSecond, currentEndSecond, Time.deltaTime);
            // The ramp is reversed, so _Blend3 falls from about 1 to about 0.02 by 21:59 while the
            // fog heads back to fogMidnight. At 22:00 the next window zeroes all three blends.
            GetComponent<Renderer>().material.SetFloat("_Blend3", 1-textureLerp);
            RenderSettings.fogColor = (Color.Lerp(fogAfternoon, fogMidnight, textureLerp));
            currentColor = RenderSettings.fogColor;
        }
        #endregion
        #region Time: From 22.00-23.59
        // Upper bound totalMinutes (1440) is inclusive, though the minute count never reaches it.
        if (currentMinute >= 1320 && currentMinute <= totalMinutes)
        {
            currentDayTime = DayTime.midnight;
            GetComponent<Renderer>().material.SetFloat("_Blend1", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend2", 0);
            GetComponent<Renderer>().material.SetFloat("_Blend3", 0);
            RenderSettings.fogColor = fogMidnight;
            textureLerp = 0;
        }
        #endregion
    }
    #endregion
}
