/*
 * Hides the ten LevelPre previews and the loading screen at start. Each time GameManager raises
 * nextlevel, it shows the loading screen and the preview for currentLevel, then clears the flag.
 * currentLevel must run from 1 to 10.
 */
using UnityEngine;
public class LoadingNextLevel  : MonoBehaviour {

	GameObject[] levelpre;
	GameObject LoadingNxt;
	void Start () 
	{
		levelpre=new GameObject[10];
	    for(int i=1;i<=10;i++)
		{
			levelpre[i-1]=GameObject.Find("LevelPre"+i);
			levelpre[i-1].SetActive(false);
		}
		LoadingNxt=GameObject.Find("LoadingNextLevel");
		LoadingNxt.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GameManager.Instance.nextlevel==true)
		{
			LoadingNxt.SetActive(true);
	   		levelpre[(GameManager.Instance.currentLevel)-1].SetActive(true);
	   		GameManager.Instance.nextlevel=false;
		}
	}
}
