// Stand-in for the Vungle ad SDK: no network and no real ads. After init it holds one ad;
// playing it raises the SDK's events for a completed view. Events reach the game when the host
// delivers them on its next frame, as the SDK's callbacks arrive on the game's main thread.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs
{
    public double TimeWatched;
    public double TotalDuration;
    public bool WasCallToActionClicked;
    public bool IsCompletedView;
}

public static class Vungle
{
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;
    public static event Action<string> onLogEvent;

    const double adSeconds = 15;
    static bool holdsAd;
    static readonly Queue<Action> pending = new Queue<Action>();

    public static void init(string androidAppId, string iosAppId, string windowsAppId)
    {
        holdsAd = true;
        pending.Enqueue(() => adPlayableEvent?.Invoke(true));
    }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        if (!holdsAd) return;
        holdsAd = false;
        pending.Enqueue(() =>
        {
            onAdStartedEvent?.Invoke();
            adPlayableEvent?.Invoke(false);
            onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { TimeWatched = adSeconds, TotalDuration = adSeconds, IsCompletedView = true });
        });
    }

    public static void onPause() { pending.Enqueue(() => onLogEvent?.Invoke("paused")); }
    public static void onResume() { pending.Enqueue(() => onLogEvent?.Invoke("resumed")); }

    /// <summary>Raises the events queued since the last call; the host calls it once a frame.</summary>
    public static void deliverEvents()
    {
        while (pending.Count > 0) pending.Dequeue()();
    }
}
