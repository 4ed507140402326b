/*
 * Walks an object back and forth with iTween. Each linear move to destPoint lasts 'time' seconds
 * and ends in reverseAnim. That turns the object 180 degrees about y, moves destPoint to where the
 * leg began and starts the next leg. The object thus shuttles between its start and the first
 * destination.
 */
using UnityEngine;

public class MovePopulation : MonoBehaviour {

	public GameObject destPoint;
	Vector3 iniPos;
	float currentAngle;
	public float time;

	// Use this for initialization
	void Start () {
		animatePopulation ();
		currentAngle = gameObject.transform.eulerAngles.y;
	}
	
	void animatePopulation()
	{
		iniPos = gameObject.transform.position;
		iTween.MoveTo (gameObject, iTween.Hash ("position", destPoint.transform.position, "easeType", iTween.EaseType.linear,
			"time", time, "onComplete", "reverseAnim", "oncompletetarget", gameObject));

	}

	void reverseAnim()
	{
		currentAngle = currentAngle + 180f;
		gameObject.transform.rotation = Quaternion.Euler (0f, currentAngle, 0f);
		destPoint.transform.position = iniPos;
		animatePopulation();
	}
}
