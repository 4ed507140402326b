/*
 * Drives a wheel-collider car from on-screen gas and brake pedals and a gear lever, hit by
 * raycasts from the camera named "hcamera". Each frame while the game is started, not paused and
 * not over, Update turns mouse input (editor) or touch input (other platforms) into apply_gas and
 * apply_brakes flags. Those flags become power and brake values written to four wheel colliders: 0
 * and 1 steer, and 2 and 3 are driven. The same pass bends the idle sound's pitch with the gas and
 * spins the tyre and disk meshes from the colliders. isGameStarted must be called with true before
 * any input is read, and building collisions are reported to GameManager at most once per half
 * second.
 */
using UnityEngine;
public class CarController : MonoBehaviour
{
	public Transform[] frontwheels;

	public Transform[] rearwheels;

	/// <summary>
	/// Read through GetCollider and expected to hold four wheels. Indices 0 and 1 take the steering
	/// angle, and 2 and 3 always get motor torque when not braking.
	/// </summary>
	public Transform[] wheels;

	/// <summary>
	/// Two front disk meshes, turned each frame to the steer angle of colliders 0 and 1.
	/// </summary>
	public Transform[] frdisks;

	/// <summary>
	/// Four tyre meshes, spun each frame from the rpm of colliders 0 to 3.
	/// </summary>
	public Transform[] tyre;

	public Transform[] handle;

	private GameObject car = null;

	/// <summary>
	/// Start overwrites the inspector value with 65, so the ±0.6 pedal fraction becomes ±39 motor
	/// torque.
	/// </summary>
	public  float enginePower = 30f;

	public Vector3 Center_of_Mass;

	/// <summary>
	/// Used only on frames where the brake is applied; Update restores Center_of_Mass at the start
	/// of every frame.
	/// </summary>
	public Vector3 Center_of_Mass_Break;

	/// <summary>
	/// Front-wheel angle in degrees for a held left or right button.
	/// </summary>
	public  float maxSteer = 30f;

	public  float divider = 30f;

	/// <summary>
	/// Recomputed from zero every frame. Positive drives forward and negative drives in reverse.
	/// </summary>
	public float power = 0f;

	public float brake = 0f;

	public float steer = 0f;

	/// <summary>
	/// Flipped by each press on the gear lever. It picks the direction of power unless the Accel
	/// button is held.
	/// </summary>
	public bool isForwardGear;

	private string gearstring = "Forward";

	private bool isCollisionEnable = true;

	private string previousCollider = string.Empty;

	int keypressed = 0;
	
	public GameObject gas;
	
	public GameObject breakpad;

	public GameObject gear;
	
	public GameObject gear_base;

	/// <summary>
	/// On-screen buttons whose Accel, Drive and Break flags are read every frame alongside the
	/// pedals.
	/// </summary>
	public Controlls controlls;

	/// <summary>
	/// Every input ray is cast from this camera, so Update needs a camera named "hcamera" to exist.
	/// </summary>
	Camera hcamera;
	
	bool front;
	
	bool back;

	bool apply_gas = false;
	
	bool apply_brakes = false;

	bool isPaused = false;
	
	bool animat;
	
	CarController carscript;

	Vector3 v3StartRot;

	Vector2 v2Axis;
	
	float fStartAngle;
	
	bool flag = false;
	
	Vector2 lastMousePosition;

	public float totalRotation;

	bool reachedMaxRotation;
	
	bool isMouseUp;
	
	RuntimePlatform platform;

	RaycastHit hitt;
	
	public int i;

	/// <summary>
	/// Brake lights. A touch that begins on the brake turns them on, and a touch that ends on
	/// either pedal turns them off.
	/// </summary>
	public GameObject lights;
		public GameObject light1;
		public GameObject light2;



	/// <summary>
	/// Objects named Gas, Break, Gearlevel and Gear_Base must be active in the scene, since
	/// GameObject.Find only returns active objects and they are resized here at once. The idle loop
	/// starts playing two seconds after Start.
	/// </summary>
	private void Start()
	{
		 this.timeToCollide = Time.timeSinceLevelLoad;
		this.isCollisionEnable = true;
		
		this.rigidbody.centerOfMass = this.Center_of_Mass;
		
		this.isForwardGear = true;
		
		apply_gas = false;
		
		apply_brakes = false;
		
		platform = Application.platform;
		
		// Looks up this same component, so carscript refers to this instance.
		this.carscript = this.transform.GetComponent<CarController>();
		
		flag = false;

		this.isGameStart = false;
		this.gas = GameObject.Find("Gas");
		this.breakpad = GameObject.Find("Break");
		this.gear = GameObject.Find("Gearlevel");

		this.gear_base = GameObject.Find ("Gear_Base");
		
		breakpad.transform.localScale = new Vector3(7.5f,7.5f,7f);
		gas.transform.localScale = new Vector3(4f,4f,4f);
		
		// If several cameras share the name, the last one in the list is kept.
		for (int i=0; i<Camera.allCameras.Length ; i++) {
			if(Camera.allCameras[i].name == "hcamera")
			{
				this.hcamera= Camera.allCameras[i];
			}
		}
		
		divider = 18f;
		enginePower = 65f;
		// Any saved value other than 1, including no saved value, leaves the front wheels
		// undriven.
		isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
		
		this.sound_carIdle = (AudioClip)Resources.Load(@"Sounds/Car Idle", typeof(AudioClip));
		handleTexture  = (Texture2D)Resources.Load("handle", typeof(Texture2D));

		this.carIdle_audio = this.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.volume = 1.0f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed(2f);
	}
	
	
	/// <summary>
	/// Shows or hides the pedals and gear lever together with the flag that lets Update read input.
	/// </summary>
	public void isGameStarted(bool started)
	{
		isGameStart = started;
		gas.SetActive(started);
		breakpad.SetActive(started);
		gear.SetActive(started);
		gear_base.SetActive(started);
	}
	
	private  void Update()
	{
		if (!this.isPaused && !this.isGameOver && isGameStart) {
		
			// A finger on the screen replaces the mouse ray; both branches below cast their own
			// rays again anyway.
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if (Input.touchCount > 0) {
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}

			this.rigidbody.centerOfMass = this.Center_of_Mass;
			
			// The pedals are drawn at rest here and tilted again further down while in use.
			gas.transform.localRotation = Quaternion.Euler(90f,180f,0f);
			breakpad.transform.localRotation = Quaternion.Euler(90f,180f,0f);
			
			this.power = 0f;
			this.brake = 0f;
			
			// On a phone, lifting every finger releases both pedals even if no touch ended on a
			// pedal.
			if(Input.touchCount == 0)
			{
				if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
				{
					power = 0.0f;
					brake = 0.0f;
					apply_brakes = false;
					apply_gas = false;
				}
			}
			
			touchDown = false;
			
			// Only the two editor platforms read the mouse; every other platform, standalone
			// builds included, takes the touch branch.
			if(platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor) // if OS X or win
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray,out hit)) {
					
					// Gas needs the button held over it every frame. The brake and lever react
					// only on the press frame, so the brake then stays on until the button is
					// released.
					if(Input.GetMouseButton(0) && hit.collider.gameObject.name=="Gas")
					{
						apply_gas = true;
						apply_brakes = false;
						touchDown = true;
					}
					
					if(Input.GetMouseButtonDown(0))
					{
						if(hit.collider.gameObject.name=="Break")
						{
							apply_brakes = true;
							apply_gas = false;
						}
						
						if(hit.collider.gameObject.name=="Gearlevel")
						{
							if(isForwardGear)
							{
								hit.collider.gameObject.animation.Play("GearDownAnimation");
							}
							else
							{
								hit.collider.gameObject.animation.Play("GearUpAnimation");
							}
							isForwardGear = !isForwardGear;
						}
					}
					
					// A release ends a held pedal wherever the pointer has been dragged to.
					if(Input.GetMouseButtonUp(0)){
						
						if(apply_gas || apply_brakes)
						{
							power = 0.0f;
							brake = 0.0f;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
				
				// touchDown is set above while the mouse is held on Gas, so pitch rises with revs.
				if(touchDown)
				{
					// Pitch climbs 0.01 per frame to about 1.41 and falls 0.02 per frame back to
					// about 1.0; starting from 1.0, it takes about 40 held frames to reach 1.4.
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
					}
				}
				else if(!touchDown)
				{
					if(carIdle_audio.pitch > 1.0f)
					{
						carIdle_audio.pitch -= 0.02f;
					}
					else if(carIdle_audio.pitch < 0)
					{
						carIdle_audio.pitch = 0;
					}
				}
			}
			else // if IOS or android
			{
				bool gasSoundOn = false;
				// Each touch is tested on its own, so one finger can hold the gas while another
				// taps the lever.
				for (int i = 0; i < Input.touchCount  && !isGameOver; i++)
				{
					Touch t= Input.GetTouch(i);
					
					
					 ray = hcamera.ScreenPointToRay(t.position);
					
					if (Physics.Raycast(ray,out hit)) {
						if(t.phase == TouchPhase.Began)
						{
							
							if(hit.collider.gameObject.name=="Gas")
							{
								apply_gas = true;
								apply_brakes = false;
							}
							
							if(hit.collider.gameObject.name=="Break")
							{
								apply_brakes = true;
								apply_gas = false;
								lights.SetActive(true);
							}
							
							if(hit.collider.gameObject.name=="Gearlevel")
							{
								if(isForwardGear)
								{
									hit.collider.gameObject.animation.Play("GearDownAnimation");
								}
								else
								{
									hit.collider.gameObject.animation.Play("GearUpAnimation");
								}
								isForwardGear = !isForwardGear;
							}
						}
						
						// A touch that ends over either pedal releases both pedals. One that ends
						// elsewhere leaves them as they were until all fingers lift.
						if(t.phase==TouchPhase.Ended)
						{
							if(hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
							{
								lights.SetActive(false);
								power = 0.0f;
								brake = 0.0f;
								apply_brakes = false;
								apply_gas = false;
							}
						}
					}
				}
				
				touchDown = false;
				
				// Second pass: any touch over Gas, in any phase, counts as holding it for the
				// pitch and gas below.
				for (int i = 0; i < Input.touchCount  && !isGameOver; i++)
				{
					Touch t= Input.GetTouch(i);
					
					
					ray = hcamera.ScreenPointToRay(t.position);
					if (Physics.Raycast(ray,out hit)) {
						if(hit.collider.gameObject.name=="Gas")
						{
							touchDown = true;
							break;
						}
					}
					
				}
				
				
				// Holding the gas also sets apply_gas, but only while the pitch is still at or
				// below 1.4.
				if(carIdle_audio.isPlaying && touchDown)
				{
					if(carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				}
				else if(carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1.0f)
				{
					carIdle_audio.pitch -= 0.02f;
					power = 0.0f;
					brake = 0.0f;
					apply_gas = false;
				}
				
			}
			
			// Gas wins over brake; brake force is mass * 0.09, e.g. 1000 kg gives 90 torque. The
			// on-screen Accel and Reverse buttons give gas in their own direction while held.
			if(apply_gas || controlls.isAccelEnabled)
			{
				gas.transform.localRotation = Quaternion.Euler(65f,180f,0f);
				// With Accel held, its Drive flag picks the direction; otherwise the gear lever
				// does.
				if(controlls.isAccelEnabled ? controlls.isDriveEnabled : isForwardGear)
				{
					this.power = 0.6f;
				}
				else
				{
					this.power = -0.6f;
				}
			}
			else if(apply_brakes || controlls.isBreakEnabled)
			{
				breakpad.transform.localRotation = Quaternion.Euler(65f,180f,0f);
				this.rigidbody.centerOfMass = this.Center_of_Mass_Break;
				this.brake = this.rigidbody.mass * 0.09f;
			}
			
			// With enginePower 65, a power of ±0.6 becomes ±39; on a braking frame power stays 0.
			this.power = this.power * this.enginePower;
			// The held left or right button turns the front wheels fully, and none centres them.
			this.steer = GameManager.Instance.left ? -this.maxSteer : GameManager.Instance.right ? this.maxSteer : 0f;
			// A saved "steering" of 0, or no saved value, uses the buttons. Any other value steers
			// by tilt: an x acceleration of 0.5 gives 10 degrees.
			if(PlayerPrefs.GetInt("steering")==0)
			{
				this.GetCollider(0).steerAngle = this.steer;
				this.GetCollider(1).steerAngle = this.steer;
			}
			else{
				this.GetCollider(0).steerAngle = Input.acceleration.x*20f;
				this.GetCollider(1).steerAngle = Input.acceleration.x*20f;
			}
			
			// While braking, motor torque is cut so the wheels are not driven against their own
			// brakes.
			if (this.brake > 0f)
			{
				this.GetCollider(0).brakeTorque = this.brake;
				this.GetCollider(1).brakeTorque = this.brake;
				this.GetCollider(2).brakeTorque = this.brake;
				this.GetCollider(3).brakeTorque = this.brake;
				this.GetCollider(2).motorTorque =0f;
				this.GetCollider(3).motorTorque=0f;
				this.GetCollider(0).motorTorque = 0f;
				this.GetCollider(1).motorTorque = 0f;
			}
			else
			{
				this.GetCollider(0).brakeTorque = 0f;
				this.GetCollider(1).brakeTorque = 0f;
				this.GetCollider(2).brakeTorque = 0f;
				this.GetCollider(3).brakeTorque = 0f;
				this.GetCollider(2).motorTorque = this.power;
				this.GetCollider(3).motorTorque = this.power;
				// Four-wheel drive also powers the front pair.
				if(isFourWheelDrive)
				{
					this.GetCollider(0).motorTorque = this.power;
					this.GetCollider(1).motorTorque = this.power;
				}
				
			}
			frdisks[0].localRotation = Quaternion.Euler(new Vector3(0f,this.GetCollider(0).steerAngle,0f));
			frdisks[1].localRotation = Quaternion.Euler(new Vector3(0f,this.GetCollider(1).steerAngle,0f));
			
			// rpm × 6 is degrees per second (360 / 60), and deltaTime turns that into this frame's
			// angle. For example, 100 rpm at 0.02 s turns the tyre 12 degrees.
			tyre[0].Rotate(this.GetCollider(0).rpm*6f*Time.deltaTime,0f,0f);
			tyre[1].Rotate(this.GetCollider(1).rpm*6f*Time.deltaTime,0f,0f);
			tyre[2].Rotate(this.GetCollider(2).rpm*6f*Time.deltaTime,0f, 0f);
			tyre[3].Rotate(this.GetCollider(3).rpm*6f*Time.deltaTime,0f, 0f);

			// Building hits are detected again 0.5 s after the last one, so contacts inside that
			// window don't set hitBuilding again.
			if((Time.timeSinceLevelLoad - this.timeToCollide) > 0.5f && !this.isCollisionEnable)
			{
				this.isCollisionEnable = true;
			}
		}
	}
	
	public void stopAllSounds()
	{
		carIdle_audio.Stop();
	}

	/// <summary>
	/// Fetches the WheelCollider on wheels[n] on every call; n must be a valid index into wheels.
	/// </summary>
	private WheelCollider GetCollider(int n)
	{
		return this.wheels[n].gameObject.GetComponent<WheelCollider>();
	}



	/// <summary>
	/// Clears all input and holds the car with a brake torque of mass × 0.9 on every wheel, ten
	/// times the pedal brake; for example, 1000 kg gives 900. Update does nothing while paused, so
	/// this torque stays until play resumes.
	/// </summary>
	private void Pause(bool val)
	{
		this.isPaused = val;
		this.power = 0.0f;
		this.brake = 0.0f;
		this.apply_brakes = false;
		this.apply_gas = false;
		
		this.GetCollider(0).brakeTorque = this.rigidbody.mass * 0.9f;
		this.GetCollider(1).brakeTorque = this.rigidbody.mass * 0.9f;
		this.GetCollider(2).brakeTorque = this.rigidbody.mass * 0.9f;
		this.GetCollider(3).brakeTorque = this.rigidbody.mass * 0.9f;
		
		this.GetCollider(2).motorTorque = 0f;
		this.GetCollider(3).motorTorque=0f;
		this.GetCollider(0).motorTorque = 0f;
		this.GetCollider(1).motorTorque = 0f;
	}

	// A hit on a building, while collisions are enabled, ends the game.
	private void OnCollisionEnter(Collision collision)
	{
		if(this.isCollisionEnable && collision.gameObject.name.Contains("Building"))
		{
			GameManager.Instance.hitBuilding = true;
			this.isCollisionEnable = false;
			this.timeToCollide = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// While isGameOver is true, Update reads no input and sets no wheel torques.
	/// </summary>
	private void SetGameOverWithCrash(bool val)
	{
		this.isGameOver = val;
	}


	/// <summary>
	/// Like the two checks after it, this looks only at the first touch's phase this frame and
	/// returns false when there are no touches.
	/// </summary>
	private bool isTouchDown()
	{
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Began) 
			{
				return true;	
			}

		}
		return false;
	}

	private bool isTouchMoved()
	{
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Moved) 
			{
				return true;	
			}
			
		}
		return false;
	}

	private bool isTouchEnded()
	{
		if (Input.touchCount > 0) 
		{
			if (Input.GetTouch (0).phase == TouchPhase.Ended) 
			{
				return true;	
			}
			
		}
		return false;
	}

	WheelHit whit ;

    public bool isFourWheelDrive;

	bool isGameStart = false;
	
	public AudioClip sound_carIdle, crashsound;

	public AudioSource carIdle_audio;

	/// <summary>
	/// Level time of the last building hit, or of Start; the 0.5 s re-enable in Update counts from
	/// here.
	/// </summary>
	float timeToCollide;

	Texture2D handleTexture;

	public GameObject tank;
	/// <summary>
	/// True on frames where the gas is held; it decides whether the idle pitch rises or falls.
	/// </summary>
	bool touchDown = false;
	RaycastHit hit,hit2;
	private Ray ray;

	private bool isGameOver;
}
