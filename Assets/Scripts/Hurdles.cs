using UnityEngine;

public class Hurdles : MonoBehaviour {

		private bool isFirstTime;


	
	// Update is called once per frame
	void Update () {
		// Removes this object once it has exactly two children, guarded so Destroy is requested
		// only once.
		if(gameObject.transform.childCount == 2 && !isFirstTime)
		{
		isFirstTime = true;
			Destroy(this.gameObject);
		}
	}
}
