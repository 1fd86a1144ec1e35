// Stand-in for the OneWay ads SDK, onewayUnity.OneWaySDK (not the SDK itself). Loading
// (initRewardedAd) makes one rewarded ad ready in the next frame and raises the ready event; showing
// it takes it (not ready until loaded again) and raises the show event in the next frame, then the
// close event with Completed in the frame after, as the native side answers. No interstitial or image
// ad is ever loaded, so those are never ready. Errors go to onOneWaySDKDidErrorEvent.
using System;

namespace onewayUnity
{
    /// <summary>How a shown ad ended, as the close events report it.</summary>
    public enum OneWaySDKFinishState { Error, Skipped, Completed }

    public static class OneWaySDK
    {
        // The click events and the interstitial ones are never raised: nobody taps an ad here and no
        // interstitial is ever loaded. Reset still clears them, which the compiler takes for an unused field.
#pragma warning disable CS0414
        public static event Action onRewardedAdReadyEvent;
        public static event Action<string> onRewardedAdShowEvent;
        public static event Action<string> onRewardedAdClickEvent;
        public static event Action<string, OneWaySDKFinishState> onRewardedAdCloseEvent;

        public static event Action onInterstitialAdReadyEvent;
        public static event Action<string> onInterstitialAdShowEvent;
        public static event Action<string> onInterstitialAdClickEvent;
        public static event Action<string, OneWaySDKFinishState> onInterstitialAdCloseEvent;

        public static event Action onInterstitialImageAdReadyEvent;
        public static event Action<string> onInterstitialImageAdShowEvent;
        public static event Action<string> onInterstitialImageAdClickEvent;
        public static event Action<string, OneWaySDKFinishState> onInterstitialImageAdCloseEvent;

        /// <summary>(error code, message).</summary>
        public static event Action<string, string> onOneWaySDKDidErrorEvent;
#pragma warning restore CS0414

        static bool configured, loading, rewardedReady;
        static int generation;

        public static void configure(string appId, string appKey)
        {
            configured = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appKey);
            if (!configured) Error("INVALID_ARGUMENT", "configure needs an app id and key");
        }

        public static void initRewardedAd()
        {
            if (!configured) { Error("NOT_CONFIGURED", "configure was not called"); return; }
            if (rewardedReady || loading) return;
            loading = true;
            Later(() =>
            {
                loading = false;
                rewardedReady = true;
                onRewardedAdReadyEvent?.Invoke();
            });
        }

        public static bool isRewardedAdReady() { return rewardedReady; }

        public static void showRewardedAd(string tag)
        {
            if (!rewardedReady) { Error("SHOW_ERROR", "rewarded ad not ready"); return; }
            rewardedReady = false;
            Later(() =>
            {
                onRewardedAdShowEvent?.Invoke(tag);
                Later(() => onRewardedAdCloseEvent?.Invoke(tag, OneWaySDKFinishState.Completed));
            });
        }

        public static bool isInterstitialAdReady() { return false; }

        public static void showInterstitialAd(string tag) { Error("SHOW_ERROR", "interstitial ad not ready"); }

        public static bool isInterstitialImageAdReady() { return false; }

        public static void showInterstitialImageAd(string tag) { Error("SHOW_ERROR", "interstitial image ad not ready"); }

        /// <summary>For a test's new start: forgets the handlers, the ad state and the answers not yet delivered.</summary>
        public static void Reset()
        {
            onRewardedAdReadyEvent = null; onRewardedAdShowEvent = null; onRewardedAdClickEvent = null; onRewardedAdCloseEvent = null;
            onInterstitialAdReadyEvent = null; onInterstitialAdShowEvent = null; onInterstitialAdClickEvent = null; onInterstitialAdCloseEvent = null;
            onInterstitialImageAdReadyEvent = null; onInterstitialImageAdShowEvent = null; onInterstitialImageAdClickEvent = null; onInterstitialImageAdCloseEvent = null;
            onOneWaySDKDidErrorEvent = null;
            configured = loading = rewardedReady = false;
            generation++;
        }

        static void Error(string code, string message)
        {
            Later(() => onOneWaySDKDidErrorEvent?.Invoke(code, message));
        }

        /// <summary>Runs the answer in the next frame, on the main thread, as a native callback arrives.</summary>
        static void Later(Action answer)
        {
            int gen = generation;
            Action deliver = null;
            deliver = () =>
            {
                UnityEngine.Host.BeforeUpdate -= deliver;
                if (gen == generation) answer();
            };
            UnityEngine.Host.BeforeUpdate += deliver;
        }
    }
}
