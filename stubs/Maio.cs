// Stand-in for the maio video-ad SDK: ready once started; Show plays the video at once, raising
// OnStartAd and then OnFinishedAd, not skipped.
using System;

public static class Maio
{
    public delegate void StartAdEventHandler(string zoneId);
    public delegate void FinishedAdEventHandler(string zoneId, int playtime, bool skipped, string rewardParam);
    public delegate void ChangedCanShowEventHandler(string zoneId, bool newValue);

    public static event StartAdEventHandler OnStartAd;
    public static event FinishedAdEventHandler OnFinishedAd;
    public static event ChangedCanShowEventHandler OnChangedCanShow;

    static bool started;

    public static void Start(string mediaId)
    {
        started = true;
        Console.WriteLine("[maio] started " + mediaId);
        OnChangedCanShow?.Invoke(string.Empty, true);
    }

    public static bool CanShow() => started;

    public static void Show()
    {
        Console.WriteLine("[maio] playing a video");
        OnStartAd?.Invoke(string.Empty);
        OnFinishedAd?.Invoke(string.Empty, 30, false, string.Empty);
    }
}
