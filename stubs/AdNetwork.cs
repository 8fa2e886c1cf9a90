// Stand-in for the ad network that AdsController calls: it prints each ad it shows and reports a
// rewarded video as watched to the end. No ad service is reached.
using System;

public static class AdNetwork
{
    public static void ShowBanner()
    {
        Console.WriteLine("ad banner");
    }

    public static void ShowRewardedVideo(Action<bool> onClosed)
    {
        Console.WriteLine("ad video");
        onClosed(true);
    }
}
