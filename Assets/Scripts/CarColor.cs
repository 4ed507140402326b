/*
 * Runs the vehicle-selection screen. Each paint button stores its colour number in the shared
 * GameManager and loads scene 1, and the back button returns to scene 0. Those loads only happen
 * while Loadinglevel is false; Escape loads scene 0 without that check.
 */
using UnityEngine;

public class CarColor : MonoBehaviour {

		bool Loadinglevel;

	// Use this for initialization
	void Start () {
		ConsoliAds.Instance.LogScreen ("ExcavatorSelection");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// A paintNo other than 1, 2 or 3 changes nothing and loads nothing.
	/// </summary>
	public void CarPaint(int paintNo)
	{
		if(Loadinglevel==false)
		{
			if(paintNo==1)
			{
				GameManager.Instance.carColorNumber=1;			
				Application.LoadLevel(1);
			}
			else if(paintNo==2)
			{
				GameManager.Instance.carColorNumber=2;
				Application.LoadLevel(1);
            }
            else if (paintNo == 3)
            {
                GameManager.Instance.carColorNumber = 3;
                Application.LoadLevel(1);
            }
		}

	}
		public void PlayBtn()
		{
			if(Loadinglevel==false)
				Application.LoadLevel(1);
		}

		public void BackButton()
		{
				if(Loadinglevel==false)
				Application.LoadLevel(0);
		}


}
