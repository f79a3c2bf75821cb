/*
 * Initializes the Facebook SDK if needed, then logs an app activation and requests any deep link;
 * on resume it logs activation again, initializing first if required.
 */
using UnityEngine;
using Facebook.Unity;

//FACEBOOK INTEGRATION STRUCTURE
public class FacebookManager : MonoBehaviour
{

    void Awake()
    {
        if (!FB.IsInitialized)
        {
            // The calls go in the init callback because they need a ready SDK.
            FB.Init(() =>
            {
                FB.ActivateApp();
                FB.GetAppLink(DeepLinkCallback);
            }, null);
        }
        else
        {
            FB.ActivateApp();
            FB.GetAppLink(DeepLinkCallback);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // A false pauseStatus means the app is resuming, not pausing.
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                }, null);
            }
        }
    }

    private void DeepLinkCallback(IAppLinkResult result)
    {
        // The query is searched only when the result has a non-empty URL.
        if (!string.IsNullOrEmpty(result.Url))
        {
            // Example for parsing URL parameters
            int refVal = new System.Uri(result.Url).Query.IndexOf("request_ids");
            if (refVal != -1)
            {
            }
        }

    }
}
