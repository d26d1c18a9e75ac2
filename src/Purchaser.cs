using UnityEngine;

/// <summary>
/// Sits on the shop panel; restores the eternal-hint and ad-removal products that the store
/// reports as bought.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public const string kProductIDEternalHint = "eternal_hint";
    public const string kProductIDHiddenAd = "hidden_ad";

    public void RestorePurchases()
    {
        foreach (string productId in AppStore.RestoreTransactions())
        {
            if (productId == kProductIDEternalHint)
            {
                PlayerPrefs.SetInt("ETERNAL_HINT_FLAG", 1);
                DataManager.Instance.eternalHintFlag = true;
            }
            if (productId == kProductIDHiddenAd)
            {
                PlayerPrefs.SetInt("HIDDEN_AD_FLAG", 1);
                DataManager.Instance.hiddenAdFlag = true;
            }
        }
        PlayerPrefs.Save();
    }
}
