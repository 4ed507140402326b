/*
 * Runs the track-selection screen. Ten LevelPre previews are hidden at start, and tracks numbered
 * above the saved trackcounter get a lock sprite. Picking an unlocked track shows the loading
 * screen and that track's preview, waits two seconds, stores the track in GameManager.currentLevel
 * and loads scene 2. Loadinglevel stops further picks and the back button once a load has begun.
 */
using UnityEngine;
using System.Collections;

public class SelectionScript : MonoBehaviour {
		bool Loadinglevel;
	public tk2dSpriteCollectionData collection;
	public GameObject mainCamera;
		GameObject[] levelpre;
		GameObject LoadingBack;
	// Use this for initialization
		void Start () {
		Loadinglevel=false;
		levelpre = new GameObject[10];
		LoadingBack=GameObject.Find("BackLoading");
		LoadingBack.SetActive(false);
		for(int i=1;i<=10;i++)
		{
		levelpre[i-1]=GameObject.Find("LevelPre"+i);
		
	levelpre[i-1].SetActive(false);
		// Tracks numbered above "trackcounter" get a lock sprite; with no saved value track 1 is
		// open.
		if(i>PlayerPrefs.GetInt("trackcounter",1))
			{


					// The lock is parented to Track i and placed 0.1 below its centre at z 0;
					// sorting order 10 draws it over the track sprite.
					GameObject spriteObj = new GameObject ("level_lock");
				tk2dSprite tempSprite = spriteObj.AddComponent<tk2dSprite>();
				tempSprite.Collection = collection;
				tempSprite.transform.parent= GameObject.Find("Track"+i).transform;
				tempSprite.SetSprite(tempSprite.Collection.GetSpriteIdByName("level_lock"));
				tempSprite.transform.localScale = new Vector3(1.5f,1.5f,0f);
				tempSprite.transform.position = new Vector3(GameObject.Find("Track"+i).transform.position.x,GameObject.Find("Track"+i).transform.position.y - 0.1f,0f);
				tempSprite.SortingOrder = 10;
			}
		}

		if (!PlayerPrefsX.GetBool("towtruck_unlock_remove_ads")) {
			ConsoliAds.Instance.ShowBanner ();
			ConsoliAds.Instance.ShowAd (1);
		}
		ConsoliAds.Instance.LogScreen ("SelectionScene");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

		public void SelectTrack(int trackNum)
		{
				Debug.Log("Selected Track ="+trackNum);
		// Picking a locked track only logs its number; the banner is hidden in both cases.
		if(trackNum<=PlayerPrefs.GetInt("trackcounter",1))
			{
			if(Loadinglevel==false)
					{
			Debug.Log(trackNum);
			Loadinglevel=true;
			LoadingBack.SetActive(true);
			// trackNum is 1-based, so track 3 shows levelpre[2].
			levelpre[trackNum-1].SetActive(true);
			StartCoroutine(NewScene(trackNum));
					}
				}
		ConsoliAds.Instance.HideBanner ();
		}

		public void BackButton()
		{
				if(Loadinglevel==false)
						Application.LoadLevel(3);
		}
		/// <summary>
		/// The wait keeps the preview on screen, and currentLevel is written only after it.
		/// </summary>
		public IEnumerator NewScene(int trackNum)
		{
	
				yield return new WaitForSeconds(2f);
				GameManager.Instance.currentLevel=trackNum;
				Application.LoadLevel(2);
		}
}
