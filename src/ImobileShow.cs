/*
 * Shows ads through the i-mobile plugin. Start registers and starts the banner, rectangle,
 * interstitial and full-screen spots from the Android ID fields, and shows the banner at the top
 * centre straight away. The other ads appear only when their Show methods are called, and each of
 * those returns without showing anything while DataManager's hiddenAdFlag is true. The iOS ID
 * fields are not read by this code.
 */
using UnityEngine;

public class ImobileShow : MonoBehaviour
{
    /// <summary>
    /// Holds the view id returned by the last rectangle show, so HideRectangle can hide that same
    /// view.
    /// </summary>
    private int rectangleViewID;

    //InformationsText(Android-Banner)
    public string bannerPublisherID_Android = string.Empty;
    public string bannerMediaID_Android = string.Empty;
    public string bannerSpotID_Android = string.Empty;
    //InformationsText(Android-Rectangle)
    public string rectanglePublisherID_Android = string.Empty;
    public string rectangleMediaID_Android = string.Empty;
    public string rectangleSpotID_Android = string.Empty;
    //InformationsText(Android-InterStital)
    public string interStitalPublisherID_Android = string.Empty;
    public string interStitalMediaID_Android = string.Empty;
    public string interStitalSpotID_Android = string.Empty;
    //InformationsText(Android-FullScreen)
    public string fullScreenPublisherID_Android = string.Empty;
    public string fullScreenMediaID_Android = string.Empty;
    public string fullScreenSpotID_Android = string.Empty;

    //InformationsText(iOS-Banner)
    public string bannerPublisherID_iOS = string.Empty;
    public string bannerMediaID_iOS = string.Empty;
    public string bannerSpotID_iOS = string.Empty;
    //InformationsText(iOS-Rectangle)
    public string rectanglePublisherID_iOS = string.Empty;
    public string rectangleMediaID_iOS = string.Empty;
    public string rectangleSpotID_iOS = string.Empty;
    //InformationsText(iOS-InterStital)
    public string interStitalPublisherID_iOS = string.Empty;
    public string interStitalMediaID_iOS = string.Empty;
    public string interStitalSpotID_iOS = string.Empty;
    //InformationsText(iOS-FullScreen)
    public string fullScreenPublisherID_iOS = string.Empty;
    public string fullScreenMediaID_iOS = string.Empty;
    public string fullScreenSpotID_iOS = string.Empty;

    public void ShowRectangle(Vector2 posDiff)
    {
        //hidden ad action.
        if (DataManager.Instance.hiddenAdFlag == true)
        {
            return;
        }
        // posDiff shifts both alignment enums from a base of 1, truncating toward zero; e.g.
        // posDiff (-1, 1) passes enum values 0 and 2.
        rectangleViewID = IMobileSdkAdsUnityPlugin.show(rectangleSpotID_Android, IMobileSdkAdsUnityPlugin.AdType.Rectangle, (IMobileSdkAdsUnityPlugin.AdAlignPosition)(1 + (int)posDiff.x), (IMobileSdkAdsUnityPlugin.AdValignPosition)(1 + (int)posDiff.y));
    }

    public void HideRectangle()
    {
        // If ShowRectangle returned early because ads are hidden, this acts on whatever id was
        // stored before, which is 0 until a rectangle is shown.
        IMobileSdkAdsUnityPlugin.setVisibility(rectangleViewID, false);
    }

    public void ShowInterStital()
    {
        //hidden ad action.
        if (DataManager.Instance.hiddenAdFlag == true)
        {
            return;
        }
        IMobileSdkAdsUnityPlugin.show(interStitalSpotID_Android);
    }

    public void ShowFullScreen()
    {
        //hidden ad action.
        if (DataManager.Instance.hiddenAdFlag == true)
        {
            return;
        }
        IMobileSdkAdsUnityPlugin.show(fullScreenSpotID_Android);
    }

    // Use this for initialization
    void Start ()
    {

        //i-mobile implementation
        IMobileSdkAdsUnityPlugin.registerInline(bannerPublisherID_Android, bannerMediaID_Android, bannerSpotID_Android);
        // Each spot is registered before start, and the banner is started before it is shown.
        IMobileSdkAdsUnityPlugin.start(bannerSpotID_Android);
        IMobileSdkAdsUnityPlugin.show(bannerSpotID_Android, IMobileSdkAdsUnityPlugin.AdType.Banner, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Top);

        IMobileSdkAdsUnityPlugin.registerInline(rectanglePublisherID_Android, rectangleMediaID_Android, rectangleSpotID_Android);
        IMobileSdkAdsUnityPlugin.start(rectangleSpotID_Android);

        // Both the interstitial and full-screen spots are registered as full-screen types and
        // shown by spot id alone.
        IMobileSdkAdsUnityPlugin.registerFullScreen(interStitalPublisherID_Android, interStitalMediaID_Android, interStitalSpotID_Android);
        IMobileSdkAdsUnityPlugin.start(interStitalSpotID_Android);

        IMobileSdkAdsUnityPlugin.registerFullScreen(fullScreenPublisherID_Android, fullScreenMediaID_Android, fullScreenSpotID_Android);
        IMobileSdkAdsUnityPlugin.start(fullScreenSpotID_Android);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
