/*
 * Flies an AI hover vehicle with Rigidbody physics. Update waits for StartGame.str and then, once,
 * switches the shared isRealMove flag off and loads the waypoints. Each FixedUpdate,
 * NavigateTowardsWaypoint then turns the current waypoint into steering and throttle inputs. The
 * same FixedUpdate then applies roll tilt, forward force, surface-alignment torque and a
 * spring-like hover force computed by GetHoverForce from a downward raycast. The static
 * isBlockForce suppresses every force and torque.
 */
using UnityEngine;

public class HoverBot : MonoBehaviour 
{
	private CarCamera cc;
	private float hoverDistSin;
	
	public float hoverdistcam;
	private float curTilt;
	private float liftForce;
	private float dampingForce;
	private float hovVel;
	private float smokesize;
	private float collCrush;

	private float horizontal, vertical;
	
	private float ver;
	private float hor;
		
	public float curMovForce;
	private RaycastHit rayInf1;	
	public int speedint; 		
	private Vector3 intNormal;		
	private Vector3 finalHovForce, curUpAxis, stabVec;		
	public LayerMask raycastLayers = 1 << 9;	
	private float signedRoll;
	
	private float surfIntSpeed = 2;

	public float hoverDist = 10.0f;
	private float hoverForce = 20.0f;
	private float hovDamping = 4.0f;
	public float tiltAngle = 60.0f;
	public float rotSpeed = 12.0f;
	public float speedUp = 0.2f;
	public float speedDown = 0.9f;
	public float movForce = 200.0f;
	public float maxSpeed = 250;
	public float curAng = 270;
	/// <summary>
	/// Static, so it is shared by every bot; the first bot to start turns it off for all of them.
	/// </summary>
	public static bool isRealMove = true;
	
	private float SpeedUpCorrect = 1;
	
	private float inputSteer;
	private float inputTorque;
	
	private int currentWaypoint = 0;
	
	public GameObject waypointContainer;
  	private Transform[] waypoints;
	
	private Vector3 RelativeWaypointPosition;
	
	private int countcontatcs;
	public static bool isBlockForce;
	
	private void Awake()
	{
		// Reseeds Unity's global Random state with a value from 0 to 99, which also affects every
		// other Random caller.
		Random.seed = Random.Range(0,100);
		rigidbody.centerOfMass = new Vector3(0, 0, -2);
		
	}
	
	private void Start()
	{
		// Jitters each bot's tuning, e.g. tiltAngle 60 becomes 55..65 and maxSpeed 250 becomes
		// 220..280.
		tiltAngle = Random.Range(tiltAngle - 5, tiltAngle + 5);
		rotSpeed = Random.Range(rotSpeed - 5, rotSpeed + 5);
		movForce = Random.Range(movForce - 30, movForce + 30);
		maxSpeed = Random.Range(maxSpeed- 30, maxSpeed + 30);
	}
	
	bool strGo = false;
	
	private void GoStart()
	{
		isRealMove = false;
		GetWaypoints();
	}
	
	private void Update()
	{	
		if (StartGame.str && strGo==false)
		{			
			GoStart();strGo = true;	
		}		
	}
		
	private void FixedUpdate()
	{
		
		if (isRealMove)
		{
		}
		else
		{
			horizontal = inputSteer * 2;
			vertical = inputTorque;
		}
		

		// Until waypoints are loaded, inputSteer and inputTorque stay 0, so the bot only hovers.
		if (waypoints != null)
		{
			NavigateTowardsWaypoint();
		}
		
		curTilt = Mathf.Lerp(curTilt, 0, Time.deltaTime * 2);
		hovVel = new Vector3(rigidbody.velocity.x, 0.0f, rigidbody.velocity.z).magnitude;
		
		// Maps eulerAngles.z from 0..360 to a signed roll, e.g. 350 becomes -10.
		if (transform.eulerAngles.z > 120) signedRoll = transform.eulerAngles.z - 360;
		else signedRoll = transform.eulerAngles.z;
		float angleMov = Mathf.Clamp(signedRoll, -85, 85);
		// rotLerp falls from 1 when level to 0 at 150 degrees of roll (75 gives 0.5); rotLerpB is
		// 1 up to 20 degrees and 0 from 33 degrees.
		float rotLerp = Mathf.InverseLerp(150, 0, signedRoll * Mathf.Sign(signedRoll));
		float rotLerpB = Mathf.InverseLerp(33, 20, signedRoll * Mathf.Sign(signedRoll));
		
		if (!isBlockForce && hor != 0)
		{
			if (speedint > 200 && angleMov < 83 && angleMov > -83 && curTilt != 0) rigidbody.AddTorque((transform.forward) * 150 * curTilt);
			if (speedint < 200 && angleMov < 60 && angleMov > -60 && curTilt != 0) rigidbody.AddTorque((transform.forward) * 150 * curTilt);
		}
		else if (!isBlockForce && angleMov < 33 && angleMov > -33 && curTilt != 0) rigidbody.AddTorque((transform.forward) * 150 * curTilt * rotLerpB);

		if (hor != 0 && hovVel > 50) curTilt = Mathf.Lerp(curTilt, hor * 70, Time.deltaTime * (hovVel / 80));
		else if (hovVel > 50) curTilt = Mathf.Lerp(curTilt, horizontal * -tiltAngle, Time.deltaTime * (hovVel/80));
		else curTilt = Mathf.Lerp(curTilt, 0, Time.deltaTime * 2);
		

		// InverseLerp clamps to 0..1, so speed adds at most 50 degrees per second to the yaw rate.
		curAng += (rotSpeed + Mathf.InverseLerp(0, movForce, hovVel)*50) * horizontal * Time.deltaTime;	

		if (vertical > 0)
		{
			curMovForce = Mathf.Lerp(curMovForce, movForce * Mathf.Sign(vertical), Time.deltaTime * speedUp);		
		}
		else if (vertical < 0)
		{
			curMovForce = Mathf.Lerp(curMovForce, -30, Time.deltaTime * speedDown);		
		}
		else if (vertical == 0)
		{
			curMovForce = Mathf.Lerp(curMovForce, 0, Time.deltaTime * 0.1f);		
		}
		// A stalled bot with no throttle, or a force far above a near-zero speed, resets the force
		// to 0.
		if (vertical == 0 && hovVel < 20) curMovForce = 0;
		if (curMovForce - hovVel > 100 && hovVel < 4) curMovForce = 0;		
		curMovForce = Mathf.Clamp(curMovForce, -30, maxSpeed);

		if (!isBlockForce && hovVel < maxSpeed && vertical > 0)	
			rigidbody.AddForce(transform.forward * SpeedUpCorrect * curMovForce * Mathf.Sign(vertical), ForceMode.Acceleration);			
		else if (!isBlockForce) rigidbody.AddForce(transform.forward * curMovForce, ForceMode.Acceleration);

		curUpAxis = Vector3.up;	    
	    
	    if(Physics.Raycast(transform.position, -Vector3.up, out rayInf1, Mathf.Infinity, raycastLayers))
	    {			    	
			// Smoothing the hit normal keeps torque from jumping at surface seams.
			intNormal = Vector3.Lerp(intNormal, rayInf1.normal, Time.deltaTime * surfIntSpeed);	

	    	stabVec = Vector3.Cross(transform.up, intNormal);
	    	// The term is about -0.5 when upright, damping spin by half, and clamps to 0 once the
	    	// bot is inverted.
	    	stabVec += rigidbody.angularVelocity * Mathf.Clamp(Vector3.Dot(-transform.up, intNormal) + 0.5f, -1, 0);
			if (!isBlockForce)
				rigidbody.AddTorque(stabVec * Time.deltaTime * 40, ForceMode.VelocityChange);
			
			if (!isBlockForce)
				rigidbody.AddTorque(intNormal * (horizontal * rotSpeed * 1000 * rotLerp));
		
			hoverdistcam = rayInf1.distance;						
			GetHoverForce();				
	    }			
		// If the raycast misses, the force computed on the last hit is applied again.
		if (!isBlockForce)
			rigidbody.AddForce(finalHovForce, ForceMode.Acceleration);

	}
	
	private void GetHoverForce()
	{
		// Below speedint 40 the target height bobs between +0 and +1.2.
		if (speedint < 40) hoverDistSin = Mathf.PingPong(Time.time, 1.2f);
		else hoverDistSin = 0;

		// E.g. hoverDist 10 at distance 8 gives a lift of 2 * 20 = 40, minus 4 times the vertical
		// velocity.
		liftForce = (hoverDist + hoverDistSin-rayInf1.distance) * hoverForce;
		dampingForce = Vector3.Dot(rigidbody.velocity, curUpAxis) * hovDamping;
		finalHovForce = curUpAxis * (liftForce-dampingForce);										

	}
	
	private void GetWaypoints()
	{
		// GetComponentsInChildren also returns the container's own Transform, so it is waypoint 0.
		if (waypointContainer != null){waypoints = waypointContainer.GetComponentsInChildren<Transform>();}
	}
	
	private void NavigateTowardsWaypoint()
	{
		
		RelativeWaypointPosition = transform.InverseTransformPoint(new Vector3( waypoints[currentWaypoint].position.x ,transform.position.y, waypoints[currentWaypoint].position.z ));
		Debug.DrawLine(transform.position, new Vector3( waypoints[currentWaypoint].position.x ,transform.position.y, waypoints[currentWaypoint].position.z ), Color.red);
		float steerFactor = 1;
		// Above a random 90..130 threshold, steering is amplified, e.g. hovVel 120 / 60 gives 2.
		if (hovVel > Random.Range(90,130)) steerFactor = hovVel/Random.Range(30,100);
		// This is the sine of the bearing to the waypoint, flattened to the bot's height.
		inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude * steerFactor;			
		
		// With gentle steering, throttle is the cosine minus the steer amount; with sharp steering
		// the bot brakes between -1 and -0.3.
		if (Mathf.Abs(inputSteer) < 0.6) inputTorque = RelativeWaypointPosition.z / RelativeWaypointPosition.magnitude - Mathf.Abs(inputSteer);
		else inputTorque = Random.Range(-0.3f, -1);

		// Within 80 units it advances to the next waypoint and wraps around to 0.
		if (RelativeWaypointPosition.magnitude < 80)
		{
			currentWaypoint++;
			if (currentWaypoint >= waypoints.Length) currentWaypoint = 0;
			
		}
		
	}

}
