// Stand-in for the i-mobile ad SDK's Unity plug-in: prints each spot it registers, starts, shows
// (returning a view id) or hides; no ad is fetched or drawn.
using System;

public static class IMobileSdkAdsUnityPlugin
{
    public enum AdType { Banner, Rectangle }
    public enum AdAlignPosition { Left, Center, Right }
    public enum AdValignPosition { Top, Middle, Bottom }

    static int views;

    public static void registerInline(string publisherId, string mediaId, string spotId) => Console.WriteLine("[i-mobile] register inline spot " + spotId);
    public static void registerFullScreen(string publisherId, string mediaId, string spotId) => Console.WriteLine("[i-mobile] register full-screen spot " + spotId);
    public static void start(string spotId) => Console.WriteLine("[i-mobile] start spot " + spotId);
    public static void show(string spotId) => Console.WriteLine("[i-mobile] show full-screen spot " + spotId);

    public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign)
    {
        Console.WriteLine($"[i-mobile] show {type} spot {spotId} at {valign} {align} as view {++views}");
        return views;
    }

    public static void setVisibility(int viewId, bool visible) => Console.WriteLine($"[i-mobile] view {viewId} visible {visible}");
}
