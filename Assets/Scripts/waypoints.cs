/*
 * Moves an object around a loop of target transforms. Each frame it turns toward target[waypoint]
 * and sets its rigidbody velocity forward at speed. Entering that target's trigger hides the
 * target, advances the index (wrapping to 0) and shows the next one. Trigger contact with anything
 * whose name contains Player or Body stops it until that object leaves.
 */
using UnityEngine;

public class waypoints : MonoBehaviour {
	[HideInInspector] public int waypoint;
	public Transform[] target;
	public Transform[] Wheelmesh;
	public float speed = 2f;
	public float brake;
	public Quaternion rotation;
	public Transform temp;
	RaycastHit hit;
	public Vector3 fwd;
	public Transform[] wheelCollders;
	bool stop = true;
	bool isMov;
	// Use this for initialization
	void Start () 
	{
		isMov=true;
	}
	
	void OnDrawGizmos(){
		
		iTween.DrawPath(target);                                      
	}
	
	// Update is called once per frame
	void Update () 
	{
		temp = target[waypoint];
		if(isMov)
		{
			move(true);
		}
		else
		{
			move(false);
		}
	}
	void OnTriggerEnter(Collider c)
	{
		// Only the current target advances the loop; entering any other target's trigger does
		// nothing.
		if(c.collider.gameObject == target[waypoint].gameObject)
		{
			temp.gameObject.SetActive(false);
			waypoint++;
			if(waypoint == target.Length)
				waypoint = 0;
			target[waypoint].gameObject.SetActive(true);
		}
		else
		{
			if (c.collider.gameObject.name.Contains ("Player")||c.collider.gameObject.name.Contains ("Body")) {
				Debug.Log ("Car_2 collides");
				isMov=false;
			}
		}		
	}
	void OnTriggerExit(Collider c)
	{
		if (c.collider.gameObject.name.Contains ("Player")||c.collider.gameObject.name.Contains ("Body")) {
			isMov=true;
		}
	}
	void move(bool move)
	{
		if(move)
		{
			rotation = Quaternion.LookRotation (temp.position - transform.position);
			// Slerp with deltaTime × 2 turns a fraction of the remaining angle each frame, so the
			// heading eases toward the target. Velocity always follows the current facing.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 2);
			rigidbody.velocity = transform.TransformDirection(Vector3.forward * speed);
			for (int i=0; i<Wheelmesh.Length; i++) { 
				wheelRotate(Wheelmesh[i]);
			} 
		}
		else
		{
			Debug.Log ("Traffic detected..!");
			rigidbody.velocity = transform.TransformDirection (Vector3.forward * 0);
		}
	}
	
	public void wheelRotate(Transform wheel)
	{
			// Turns each wheel mesh a fixed 10 degrees per frame, whatever the speed or frame
			// time.
			wheel.transform.Rotate( -10, 0, 0);
	}
}
