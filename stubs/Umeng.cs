// Stand-in for the Umeng analytics SDK, Umeng.Analytics and Umeng.GA (not the SDK itself): nothing
// is sent anywhere; each call only logs itself through Debug.Log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng start: app key " + appKey + ", channel " + channelId);
        }

        public static void SetLogEnabled(bool value)
        {
            Debug.Log("Umeng log enabled: " + value);
        }
    }

    public static class GA
    {
        /// <summary>A payment of cash (real money) from a source, buying coin.</summary>
        public static void Pay(double cash, int source, double coin)
        {
            Debug.Log("Umeng pay: cash " + cash + ", source " + source + ", coin " + coin);
        }

        /// <summary>Coin given to the player from a source.</summary>
        public static void Bonus(double coin, int source)
        {
            Debug.Log("Umeng bonus: coin " + coin + ", source " + source);
        }
    }
}
