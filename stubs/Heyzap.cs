// Stand-in for the Heyzap ad service's interstitial ads. It holds at most one loaded ad and tells
// the listener what happens to it; with nobody here to watch an ad, a shown ad closes at once.
namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        const string Tag = "default";
        static AdDisplayListener listener;
        static bool loaded;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            loaded = true;
            listener?.Invoke("available", Tag);
        }

        public static bool IsAvailable()
        {
            return loaded;
        }

        public static void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            UnityEngine.Debug.Log("Heyzap: an interstitial ad is shown");
            listener?.Invoke("show", Tag);
            listener?.Invoke("hide", Tag);
        }
    }
}
