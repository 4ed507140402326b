using UnityEngine;

/// <summary>
/// Added to ResettingObject each time a dialog shows: shows ad 2 unless ads were removed.
/// </summary>
public class FinalSceneAds : MonoBehaviour {

	void Start () {
		if (!PlayerPrefsX.GetBool("towtruck_unlock_remove_ads"))
			ConsoliAds.Instance.ShowAd(2);
	}
}
