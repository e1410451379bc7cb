// Stand-in for the publisher SDK's notice-banner system: the banners named with Set are shown by
// ShowBanner and each one's closing is told through GPListener.onFinishedBanner. No banner is
// served on this machine, so each closes at once (on the next frame).
using Gong.Platform;

public static class BannerSystem
{
    static string[] names = new string[0];

    public static void Set(string[] bannerNames) => names = bannerNames ?? new string[0];

    public static void ShowBanner()
    {
        foreach (string name in names)
            SdkRunner.Post(() => GPListener.onFinishedBanner?.Invoke(name));
    }
}
