// Stand-in for the Facebook SDK for Unity (Facebook.Unity): no Facebook here. Init succeeds at
// once, each app activation goes to the player log, and no app link opened the game.
using System;

namespace Facebook.Unity
{
    public interface IAppLinkResult
    {
        string Url { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { UnityEngine.Debug.Log("[facebook] app activated"); }

        public static void GetAppLink(Action<IAppLinkResult> callback) { callback(new AppLinkResult()); }

        class AppLinkResult : IAppLinkResult
        {
            public string Url { get { return ""; } }
        }
    }
}
