using UnityEngine;

[System.Serializable]
public class BikeController : MonoBehaviour {

	public Transform frame;			// Frame/Seat model
	public Transform frontFork;		// Front Fork/TripleTree model
	public Transform rearCarriage;	// Rear shock absorber model
	public Transform frontWheel;	// Front Wheel model
	public Transform rearWheel;		// Rear Wheel model
	public Transform col;			// Mesh Collider model, Dependent on Frame, needed for physical collisions

	private int maxSteer             = 45;							// Max amount of steering (accumulative with turnLean)
	private int minSteer             = 5;							// Min amount of steering (accumulative with turnLean)
	private float rake               = 30f;							// Rake Angle for Front Fork, this sort of works like the Real Thing
	private int motorPower           = 150;							// Power for Rear Wheel, equates to torque. Helps wheelie
	private float mass               = 500f;						// Mass of the bike. determines how it responds to collisions, otherwise does nothing
	private Vector3 centerOfMass     = new Vector3(0, -.25f, 1);	// Center of Mass for the bike. Used for wheelies and forward pitch
	private object frontJoint;										// Front Fork Hinge
	private object rearJoint;										// Rear Wheel Hinge
	private Vector3 frontWheelSize;									// Vector Dimensions of the front wheel for WheelCollider
	private Vector3 rearWheelSize;									// Vector Dimensions of the rear wheel for WheelCollider
	private float stopTilt           = 5f;							// Balance, but i'm currently not using it, so don't care
	private bool doScript;											// read further to understand
	private float steerAngle;										// current amount of steering, applied to fork
	private float motorAmount;										// amount of power, applied to rear wheel
	private float motorTorque;										// amount of torque, applied to rigidbody to help balance
	private float handBrake;										// amount of handbreak, not currently utilised
	private float engineBrake;										// amount of engine brake, not currently utilised
	private float engineRPM;										// current RPM, not used for much. Shhh..!
	private float motorMod           = 0.44f;						// little motor controler, link it to gear and RPM for max power usage
	private int gear;												// not used. A prototype of something else
	private Vector3 relativeVelocity = Vector3.zero;				// just used to help the following
	private int veloSteer;											// vector used to change steering dependent on reativeVelocity.z. The normal maxSteer is way too fast
	private float lastX;											// reset for last X rotation
	private float lastY;											// reset for last Y rotation
	private float lastZ;											// reset for last Z rotation

	private float steerLean;	// Lean to accumulate steering, here is the steering accumulative
	private float steerAmount;	// the steering amount

	private Quaternion defaultForkAngle;// needed to reset the fork angle back to original because it was tilting weirdly
	private object forkSteeringPoint; // not currently in use

	public BikeController() {
		veloSteer = maxSteer;
	}

	// initial values
	public void Start() {
		// Setup is all-or-nothing: if any required part is unassigned, no Rigidbody or colliders
		// are added and doScript stays false, so Update does nothing.
		if(!col) return;
		if(!frontWheel) return;
		if(!rearWheel) return;
		if(!frontFork) return;
		if(!rearCarriage) return;
		if(!frontWheel.gameObject.GetComponent(typeof(MeshFilter))) return;
		if(!rearWheel.gameObject.GetComponent(typeof(MeshFilter))) return;
		// Add Rigidbody for physical forces
		gameObject.AddComponent(typeof(Rigidbody));
		// Add the Custom Mesh
		MeshCollider c = (MeshCollider) col.gameObject.AddComponent(typeof(MeshCollider));
		c.convex = true;
		c.smoothSphereCollisions = true;
		col.renderer.enabled = false;
		// Set the Wheel sizes
		frontWheelSize = ((MeshFilter) frontWheel.gameObject.GetComponent(typeof(MeshFilter))).mesh.bounds.size;
		rearWheelSize = ((MeshFilter) rearWheel.gameObject.GetComponent(typeof(MeshFilter))).mesh.bounds.size;

		// Define a temporary object for the Raked Front Fork (don't ask).
		Transform forkGuide = new GameObject().transform;
		forkGuide.parent = frontFork;
		forkGuide.localPosition = Vector3.zero;
		forkGuide.Rotate(new Vector3(-rake,0f,0f));
		Vector3 axisRot = forkGuide.TransformDirection(Vector3.up);

		// Default angle of Front Fork, needed for angular balance
		defaultForkAngle = frontFork.localRotation;

		// Front wheel hinge
		frontWheel.parent = frontFork;
		WheelCollider fw = (WheelCollider) frontWheel.gameObject.AddComponent(typeof(WheelCollider));
		// The radius is scaled by this object's local y scale, so a non-uniform scale changes the
		// wheel size.
		fw.radius = frontWheelSize.y * transform.localScale.y/2; 
		fw.suspensionDistance = 0f;
		WheelFrictionCurve fwForward = fw.forwardFriction;
		// Both wheels use very low friction stiffness, so the wheel colliders give little grip of
		// their own.
		fwForward.stiffness = 0.02f;
		fw.forwardFriction = fwForward;
		WheelFrictionCurve fwSideways = fw.sidewaysFriction;
		fwSideways.stiffness = 0.02f;
		fw.sidewaysFriction = fwSideways;

		// Add Rear Wheel hinge
		WheelCollider rw = (WheelCollider) rearWheel.gameObject.AddComponent(typeof(WheelCollider));
		rw.radius = rearWheelSize.y * transform.localScale.y/2; 
		rw.suspensionDistance = 0f;
		WheelFrictionCurve rwForward = rw.forwardFriction;
		rwForward.stiffness = 0.02f;
		rw.forwardFriction = rwForward;
		WheelFrictionCurve rwSideways = rw.sidewaysFriction;
		rwSideways.stiffness = 0.02f;
		rw.sidewaysFriction = rwSideways;


		// Reset bike, not really required
		resetCenterOfMass();
		// start main script
		doScript = true;
	}

	// Reset Center of Mass
	public void resetCenterOfMass() {
		rigidbody.mass = mass;
		rigidbody.drag = 0.175f;
		// This adds to the current center of mass rather than setting it, so each extra call moves
		// it again by the same offset.
		rigidbody.centerOfMass += centerOfMass;
	}


	
	// steering calculations
	public void Update () {
		// False until Start has finished its setup, which also keeps Update off the rigidbody
		// before it exists.
		if(!doScript) return;

		// relative velocity
		relativeVelocity = transform.InverseTransformDirection(rigidbody.velocity);

		// Steer Setup
		veloSteer = (int) Mathf.Clamp(maxSteer - Mathf.Abs(relativeVelocity.z) * 0.5f, minSteer, maxSteer);
		// Motor Rear Wheel
		motorAmount = Input.GetAxis ("Vertical") * motorPower * Time.deltaTime;
		// Steering Angle
		steerAngle = Input.GetAxis ("Horizontal") * veloSteer;
		// HandBrake
		handBrake = (Input.GetButton ("Jump") ? 1 : 0) * mass;
		
		// Euler Angle Conversions
		float angX = transform.localEulerAngles.x;
		float angY = transform.localEulerAngles.y;
		float angZ = transform.localEulerAngles.z;
		// correct angles to allow Quaternioin.Euler to work
		if(angX > 180) angX = angX - 360;
		if(angY > 180) angY = angY - 360;
		if(angZ > 180) angZ = angZ - 360;

		// Velocity Steering, how much velocity is percentage
		float veloPerc = Mathf.Clamp01(relativeVelocity.z / 20);
		// Reverse Steering, i don't know why, it just works
		float reversePerc = (1 - veloPerc) * 0.9f;
		// steering lean amount
		steerLean = steerAngle * veloPerc;
		// Accumulated steering amount
		steerAmount = steerAngle - (steerLean * reversePerc);

		// Set Turning Lean (fit better for leaning this way)
		float steerLeanLR = -steerLean;
		// Apply Turning Lean
		Vector3 leanAngles = transform.localEulerAngles;
		// Roll is overwritten each frame by the steering lean, so any roll from physics is
		// replaced and not built up.
		leanAngles.z = steerLeanLR;
		transform.localEulerAngles = leanAngles;

		// Reset Forkangle. otherwise it leans on hard stops
		frontFork.localRotation = defaultForkAngle;

		// Save Rotation
		angX = transform.localEulerAngles.x;
		angY = transform.localEulerAngles.y;
		angZ = transform.localEulerAngles.z;
		// correct angles to allow Quaternioin.Euler to work
		if(angX > 180) angX = angX - 360;
		if(angY > 180) angY = angY - 360;
		if(angZ > 180) angZ = angZ - 360;
		lastX = angX;
		lastY = angY;
		// Z is stored negated, matching the sign flip used for steerLeanLR.
		lastZ = -angZ;

		
		// anything else required can go here
		if(Input.GetKeyDown("r")) doReset();
		
		
	}// end update

	public void LateUpdate() {
	}

	// reset the bike if r is pressed, or whatever
	// place on airtime
	public void doReset() {
		// Lifting by 0.5 before clearing roll and pitch keeps the reset bike from starting inside
		// the ground.
		transform.position = transform.position + new Vector3(0f, .5f, 0f); 
		// Only heading is kept, so the bike stands upright facing the same way.
		transform.rotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = (Vector3.zero);
	}

	// handle collision
	public void OnCollisionEnter(Collision collision) {
		foreach (ContactPoint contact in collision.contacts) {
			Debug.DrawRay(contact.point, contact.normal, Color.white); 
		}
	}
		
}
