/*
 * Keeps one shared repeating timer that reports, on each tick, the time since it was last started.
 * Call Initialize before Start, and Dispose lets Initialize build a new timer.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

public static class GlobalTimer
{
    private static System.Timers.Timer timer;
    private static DateTime startTime;

    public static event Action<TimeSpan> OnTimerElapsed;

    public static void Initialize(int intervalMilliseconds)
    {
        // Repeat calls are ignored, so a new interval applies only after Dispose.
        if (timer == null)
        {
            timer = new System.Timers.Timer(intervalMilliseconds);
            timer.Elapsed += Timer_Elapsed;
            timer.AutoReset = true;
            timer.Enabled = false;
        }
    }

    public static void Start()
    {
        if (timer != null && !timer.Enabled)
        {
            // Restarting after Stop resets the baseline, so elapsed counts from the latest Start.
            startTime = DateTime.Now;
            timer.Start();
        }
    }

    public static void Stop()
    {
        if (timer != null && timer.Enabled)
        {
            timer.Stop();
        }
    }

    public static void Dispose()
    {
        if (timer != null)
        {
            timer.Stop();
            timer.Dispose();
            timer = null;
        }
    }

    private static void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
        TimeSpan elapsed = DateTime.Now - startTime;
        // With no SynchronizingObject set, handlers run on a thread-pool thread, not the UI
        // thread.
        OnTimerElapsed?.Invoke(elapsed);
    }
}
