/*
 * Flies the plane each frame from either tilt or on-screen controls and publishes its state
 * through static fields. Start picks the input mode from the saved Acceleration preference and
 * records the accelerometer baseline and start pose. Update turns the two axes into pitch, yaw and
 * roll, moves the plane forward by speed, changes speed from the static Start and Stop button
 * flags, and lifts or sinks the plane by how far speed is from 700. The static trigger flags of
 * groundtrigger and the sensor scripts choose between ground and air handling, and LateUpdate maps
 * speed onto the engine sound.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MoveAirplane : MonoBehaviour
{
	[HideInInspector][System.NonSerialized]public static float airplaneangley;
	[HideInInspector][System.NonSerialized]public static int gameover;
	public int crashforce;
	[HideInInspector][System.NonSerialized]public static int rotationx;
	[HideInInspector][System.NonSerialized]public static float rotationy;
	[HideInInspector][System.NonSerialized]public static float rotationz;
	public float positionx;
	[HideInInspector][System.NonSerialized]public static float positiony;
	public float positionz;
	[HideInInspector][System.NonSerialized]public static float speed;
	public float uplift;
	public float pseudogravitation = -0.3f;
	public float rightleftsoft;
	public float rightleftsoftabs;
	public float divesalto;
	public float diveblocker;
	public Direction directionScript;
	public VerticalAxisScript axisScript;
	public bool isLose;
	public bool isFall;
	public GameObject gameOverTexture;
	public float horizantalAxis;
	public bool horizantalBool;
	public float verticalAxis;
	public bool verticalBool;
	[HideInInspector][System.NonSerialized]public static bool startBool;
	[HideInInspector][System.NonSerialized]public static bool stopBool;
	[HideInInspector][System.NonSerialized]public static bool reset;
	public int isAccelerationOn;
	[HideInInspector][System.NonSerialized]public static float ilkPozisyonX;
	[HideInInspector][System.NonSerialized]public static float ilkPozisyonY;
	public AudioSource audioSource;
	public float verticalSmooth;
	public float horizantalSmooth;
	public Transform explosion;
	Vector3 startPosition;
	Quaternion startRotation;

	public void Start ()
	{
		// Baseline tilt: Update subtracts it so the pose held at launch reads as zero input, and
		// ResetAcceleration overwrites it later.
		ilkPozisyonX = Input.acceleration.x;
		ilkPozisyonY = Input.acceleration.y;
		startPosition = transform.position;
		startRotation = transform.rotation;

		audioSource = GetComponent(typeof(AudioSource)) as AudioSource;
		directionScript = GetComponent(typeof(Direction)) as Direction;
		axisScript = GetComponent(typeof(VerticalAxisScript)) as VerticalAxisScript;
		GameObject upButton = GameObject.FindGameObjectWithTag("Up");
		GameObject downButton = GameObject.FindGameObjectWithTag("Down");

		// GetInt yields 0 for a missing key, so touch controls are the default and only a stored 1
		// selects tilt.
		isAccelerationOn = PlayerPrefs.GetInt("Acceleration");

		if(isAccelerationOn == 1)
		{
			directionScript.enabled = false;
			axisScript.enabled = false;
			upButton.SetActive(false);
			downButton.SetActive(false);
		}else
		{
			directionScript.enabled = true;
			axisScript.enabled = true;
			upButton.SetActive(true);
			downButton.SetActive(true);
		}
	}

	public void Update ()
	{
		airplaneangley = transform.eulerAngles.y;
	
		if (isAccelerationOn == 1)
		{
			horizantalAxis = (Input.acceleration.x) - ilkPozisyonX;
			horizantalBool = ((Input.acceleration.x) != 0); 
			
			verticalAxis = Input.acceleration.y - ilkPozisyonY;
			verticalBool = ((Input.acceleration.y - ilkPozisyonY) != 0); 
		}else
		{
			horizantalAxis = -directionScript.GetAngle();
			horizantalBool = directionScript.GetAngle() != 0;
			
			verticalAxis = -VerticalAxisScript.Axis;
			verticalBool = VerticalAxisScript.Axis != 0;

			// Touch axes are divided by the smoothing fields; tilt input is not.
			verticalAxis /= verticalSmooth;
			horizantalAxis /= horizantalSmooth;
		}

		startBool = StartScript.StartBool;
		stopBool = StopScript.StopBool;
		rotationx = (int)transform.eulerAngles.x;
		rotationy = transform.eulerAngles.y;
		rotationz = transform.eulerAngles.z;
		positionx = transform.position.x;
		positiony = transform.position.y;
		positionz = transform.position.z;

		// Pitch applies only above speed 595. Positive input is damped by 0.8 minus divesalto: at
		// rotationx 30, divesalto is 0.3 and the factor is 0.5.
		if (!(verticalAxis>0) && !(speed<=595)) transform.Rotate((verticalAxis*Time.deltaTime*80),0,0);
		if (!(verticalAxis<=0) && !(speed<=595)) transform.Rotate(((0.8f-divesalto)*(verticalAxis*Time.deltaTime*80)),0,0);
		// On the ground the axis yaws directly; in the air yaw follows rightleftsoft, while the
		// axis rolls less as bank and dive grow.
		if(groundtrigger.triggered == 1) transform.Rotate(0,horizantalAxis*Time.deltaTime*30,0,Space.World);
		if(groundtrigger.triggered == 0) transform.Rotate(0,Time.deltaTime*100*rightleftsoft,0,Space.World);
		if(groundtrigger.triggered == 0) transform.Rotate(0,0,Time.deltaTime*100*(1-rightleftsoftabs-diveblocker)*horizantalAxis*-1);
		// rightleftsoft turns roll into a signed turn rate: roll 45 gives -0.99, and roll 315
		// gives 7.92 - 6.93 = 0.99, since 7.92 is 360 × 0.022. It is then clamped to [-1, 1], and
		// values within 0.01 of zero become 0.
		if (!(horizantalAxis>0) && !(rotationz<=0) && !(rotationz>=90)) rightleftsoft = (rotationz*2.2f/100)*-1;
		if (!(horizantalAxis<0) && !(rotationz<=270)) rightleftsoft = 7.92f-(rotationz*2.2f/100);
		if (!(rightleftsoft<=1)) rightleftsoft=1;
		if (!(rightleftsoft>=-1)) rightleftsoft=-1;
		if (!(rightleftsoft<=-0.01f || rightleftsoft>=0.01f)) rightleftsoft=0;
		rightleftsoftabs = Mathf.Abs(rightleftsoft);
		// At exactly 90, divesalto keeps its previous value.
		if (rotationx<90) divesalto = rotationx/100.0f;
		if (rotationx>90) divesalto = -0.2f;
		if (rotationx<90) diveblocker = (rotationx)/200.0f; else diveblocker=0;
		if (!(rotationz>=180) && !(horizantalAxis<=0)) transform.Rotate(0,0,rightleftsoft*Time.deltaTime*80);
		if (!(rotationz<=180) && !(horizantalAxis>=0)) transform.Rotate(0,0,rightleftsoft*Time.deltaTime*80);
		// Without turn input the roll eases back toward level; between 135 and 225 no correction
		// is applied.
		if (!horizantalBool)
		{
			if (!(rotationz>=135))transform.Rotate(0,0,(rightleftsoftabs*Time.deltaTime*(-100/horizantalSmooth)));
			if (!(rotationz<=225))transform.Rotate(0,0,(rightleftsoftabs*Time.deltaTime*(100/horizantalSmooth)));
		}
		if (!verticalBool
		    && groundtrigger.triggered == 0)
		{
			// Airborne with no pitch input, the nose eases toward level; rotationx of exactly 180
			// gets no correction.
			if (rotationx>0 && rotationx<180)transform.Rotate((Time.deltaTime*(-50/verticalSmooth)),0,0);
			if (rotationx>0 && rotationx>180)transform.Rotate((Time.deltaTime*(50/verticalSmooth)),0,0);
		}

		// Moves forward by speed/20 per second: speed 700 gives 35 units per second.
		transform.Translate(0,0,((speed/20)*Time.deltaTime));

		// Start adds 240 per second up to 800. Stop removes it down to 0 on the ground, but only
		// down to 600 in the air. With neither pressed and speed above 595, speed drifts toward
		// 700 and snaps to it once airborne within 5 of it.
		if((groundtrigger.triggered == 1) && startBool && !(speed >= 800)) speed += Time.deltaTime * 240;
		if((groundtrigger.triggered == 1) && stopBool && !(speed <= 0)) speed -= Time.deltaTime * 240;
		if((groundtrigger.triggered == 0) && startBool && !(speed >= 800)) speed += Time.deltaTime * 240;
		if((groundtrigger.triggered == 0) && stopBool && !(speed <= 600)) speed -= Time.deltaTime * 240;
		if(!(speed  >= 0))speed = 0;
		if((groundtrigger.triggered == 0) && !startBool && !stopBool && !(speed <= 695) && !(speed >= 705)) speed = 700;
		if(!startBool &&!stopBool && !(speed<=595 )&&!(speed>=700)) speed += (Time.deltaTime*240.0f);
		if(!startBool &&!stopBool && !(speed<=595)&&!(speed<=700)) speed -= (Time.deltaTime*240.0f);

		// Moves by the previous frame's uplift, then recomputes it as speed minus 700: at 800 the
		// plane climbs 10 units per second and at 600 it sinks as fast. On the ground only the
		// climb is kept.
		transform.Translate(0,((uplift/10.0f)*Time.deltaTime),0);
		uplift = -(700-speed);
		if((groundtrigger.triggered == 1) && !(uplift >= 0))uplift = 0;
		// Below 595, the nose and tail sensors tilt the plane at 20 degrees per second, and while
		// airborne pseudogravitation lowers it by a tenth of its value per second.
		if (!(speed>=595))
		{
			if (sensorfront.triggered==0 && sensorrear.triggered==1)transform.Rotate((Time.deltaTime*20),0,0);
			if (sensorfront.triggered==1 && sensorrear.triggered==0)transform.Rotate((Time.deltaTime*-20),0,0);
			if (sensorfrontup.triggered==1)transform.Rotate((Time.deltaTime*-20),0,0);
			if(groundtrigger.triggered == 0)transform.Translate(0,((pseudogravitation/10)*Time.deltaTime),0);

		}

		// positiony was read before this frame's moves, so height can pass 1000 for one frame
		// before being pulled back.
		if (!(positiony<=1000)){Vector3 clampedPosition = transform.position; clampedPosition.y = 1000; transform.position = clampedPosition;}
		// While the reset button is held, the plane stands where the scene placed it.
		if (reset){transform.position = startPosition; transform.rotation = startRotation; speed = 0;}

	}

	public void LateUpdate ()
	{
		if (audioSource != null)
		{
			// Pitch stays at 1 up to speed 750 and rises 0.5 per 100 above it, so 800 gives 1.25;
			// volume reaches 1 at 800. A speed of exactly 100 neither starts nor stops the sound.
			audioSource.pitch = Mathf.Clamp(1.0f + (speed - 750.0f) / 500.0f * 2.5f, 1.0f, 10.0f);
			audioSource.volume = speed / 800.0f;

			if (!(speed <= 100))
			{
				if (!audioSource.isPlaying) audioSource.Play();
			}else
			{
				if (audioSource.isPlaying && !(speed >= 100)) audioSource.Stop();
			}
		}
	}

	public void OnTriggerEnter (Collider collision)
	{
		// The plane explodes only while isFall is set, and only when airborne or when
		// sensorfrontup reports contact.
		if((groundtrigger.triggered == 0) || (sensorfrontup.triggered==1))
			if (isFall)
			{
				Instantiate(explosion,transform.position,Quaternion.identity);
				Destroy(gameObject);
			}
	}	
}
