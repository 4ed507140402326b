using UnityEngine;

public class FreeAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows ad slot 0 as soon as the object starts.
		ConsoliAds.Instance.ShowAd(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
