/*
 * Shows the time since Start in timerText as minutes:seconds, refreshed every frame; minutes are
 * not padded and keep counting past 59.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    private float startTime;

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        float t = Time.time - startTime;
        string minutes = ((int)t / 60).ToString();
        // Seconds take two digits: 65 s shows as "1:05".
        string seconds = ((int)t % 60).ToString("00");

        timerText.text = minutes + ":" + seconds;
    }
}
