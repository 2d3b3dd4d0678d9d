/*
 * Runs a countdown on a coroutine that ticks every updateInterval seconds and reports the start,
 * each remaining time and the finish through public UnityEvents. StartCountdown resets the timer,
 * stores the total and starts the tick coroutine. Pause and Continue only flip a flag that the
 * coroutine checks, so time stops draining while the coroutine keeps waking. The first unpaused
 * tick reports the full time unchanged, and each later tick subtracts one interval.
 */
using UnityEngine;
using UnityEngine.Events;

public class CountdownTimer : MonoBehaviour
{
    public class CountdownTimerStarted : UnityEvent<float> { }

    public class CountdownTimerUpdated : UnityEvent<float> { }

    [Header("Events")]
    public CountdownTimerStarted countdownStartedEvent = new CountdownTimerStarted();
    public CountdownTimerUpdated countdownUpdatedEvent = new CountdownTimerUpdated();
    public UnityEvent countdownFinishedEvent = new UnityEvent();

    [Header("Configuration")]
    [SerializeField] private float updateInterval = 0.1f;
    private float totalTime;
    private float timeLeft;
    private System.Collections.IEnumerator updateTimeLeftCoroutine;
    private bool started;
    private bool paused = true;

    public float GetTotalTime()
    {
        return totalTime;
    }

    public float GetTimeLeft()
    {
        return timeLeft;
    }

    public void StartCountdown(float time)
    {
        // Reset stops any running tick coroutine first, so two coroutines never decrement the same
        // timeLeft.
        Reset();
        started = true;
        paused = false;
        totalTime = time;
        timeLeft = time;
        updateTimeLeftCoroutine = UpdateTimeLeft();
        StartCoroutine(updateTimeLeftCoroutine);
        countdownStartedEvent.Invoke(totalTime);
    }

    public void Reset()
    {
        if (updateTimeLeftCoroutine != null)
        {
            StopCoroutine(updateTimeLeftCoroutine);
        }
        // Resets to the previous totalTime and to not started; StartCountdown then overwrites
        // these values.
        timeLeft = totalTime;
        started = false;
        paused = true;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Continue()
    {
        paused = false;
    }

    public bool IsStarted()
    {
        return started;
    }

    public bool IsPaused()
    {
        return paused;
    }

    private void UpdateCountdown()
    {
        // Both checks include 0.01, so exactly 0.01 is reported and then finishes. Float
        // subtraction rarely lands on zero exactly, so the threshold ends the count instead.
        if (timeLeft >= 0.01f)
        {
            countdownUpdatedEvent.Invoke(timeLeft);
        }
        if (timeLeft <= 0.01f)
        {
            // Clearing the reference keeps a later Reset from stopping a coroutine that has
            // already ended.
            StopCoroutine(updateTimeLeftCoroutine);
            updateTimeLeftCoroutine = null;
            started = false;
            countdownFinishedEvent.Invoke();
        }
    }

    private System.Collections.IEnumerator UpdateTimeLeft()
    {
        bool first = true;
        while (true)
        {
            if (!paused)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    timeLeft -= updateInterval;
                }
                UpdateCountdown();
            }
            // The wait also runs while paused, so Continue takes effect at the next interval
            // boundary rather than at once.
            yield return new WaitForSeconds(updateInterval);
        }
    }
}
