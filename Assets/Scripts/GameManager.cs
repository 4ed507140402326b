using UnityEngine;
using System.Collections;

/// <summary>
/// Game state shared by the scenes; Instance creates the one "GameManager" object, kept across scene
/// loads.
/// </summary>
public class GameManager : MonoBehaviour {
	static GameManager instance;

	public bool hitBuilding, checkLoad, pauseG, winG, overG, helpEnable, countingStatus, pauseStatus, gameoverStatus;
	public bool startTimer, isThiefCaught, FreeModeActive, rateUsTrue, nextlevel, isGameActive, left, right;
	public int selectedMode, currentLevel, currentCamera, carColorNumber, timerTime;
	public float speed;
	public string str_rateUs;

	public static GameManager Instance {
		get {
			if(instance == null) {
				GameObject obj = new GameObject("GameManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<GameManager>();
			}
			return instance;
		}
	}

	// Shrinks the target to zoomIn times its size over zoomInFrames frames, then brings it to zoomOut
	// times its size over zoomOutFrames frames.
	public void ZoomInOutModifier (GameObject target, float zoomIn, float zoomInFrames, float zoomOut, float zoomOutFrames) {
		StartCoroutine(zoom(target, zoomIn, zoomInFrames, zoomOut, zoomOutFrames));
	}

	IEnumerator zoom (GameObject target, float zoomIn, float zoomInFrames, float zoomOut, float zoomOutFrames) {
		Vector3 size = target.transform.localScale;
		for(int i = 1; i <= zoomInFrames; i++) {
			target.transform.localScale = Vector3.Lerp(size, size * zoomIn, i / zoomInFrames);
			yield return null;
		}
		for(int i = 1; i <= zoomOutFrames; i++) {
			target.transform.localScale = Vector3.Lerp(size * zoomIn, size * zoomOut, i / zoomOutFrames);
			yield return null;
		}
	}
}
