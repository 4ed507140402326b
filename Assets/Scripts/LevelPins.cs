/*
 * Finds four pins by name. On the first frame where GameManager's current level is 1, it asks
 * GameManager once to zoom the bank pin; the other pins are only looked up.
 */
using UnityEngine;

public class LevelPins : MonoBehaviour {
	GameObject bankPin;
	GameObject mallPin;
	GameObject parkPin;
	GameObject policeStationPin;

	bool isFirstTime;
	// Use this for initialization
	void Start () {
		bankPin = GameObject.Find ("BankPin");
		mallPin = GameObject.Find ("MallPin");
		parkPin = GameObject.Find ("ParkPin");
		policeStationPin = GameObject.Find ("PoliceStationPin");
		isFirstTime = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.currentLevel == 1 && isFirstTime)
		{
			GameManager.Instance.ZoomInOutModifier(bankPin,0.5f,40f,1f,40f);
			isFirstTime = false;
		}
	}
}
