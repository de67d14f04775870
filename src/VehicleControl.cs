/*
 * Drives a four-wheel car through Unity WheelColliders and keeps race state in static flags that
 * other scripts share. Start reads the static car number (1 to 6), shows the matching object and
 * camera, sets the centre-of-mass height, and builds one collider per wheel. Update writes speed
 * in km/h and OutRoad, which FixedUpdate then reads. Each FixedUpdate reads steering mode,
 * throttle and brake input, sets grip for the car, picks a gear, turns averaged wheel RPM into
 * motor RPM and torque, and moves the wheel visuals; it also sets Drift.dr and can set
 * EndGame.fail. Trigger callbacks set the checkpoint and ring flags, and EndGame.finish is set
 * only when all three checkpoints have been reached.
 */
using System;
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    public static float outTime;

    /// <summary>
    /// Cleared at the start of every Update and set again while the car's height is at or below
    /// roadHeight.
    /// </summary>
    public static bool OutRoad;

    /// <summary>
    /// True only during a FixedUpdate input pass in which the brake button is held; cleared at the
    /// start of each such pass.
    /// </summary>
    public static bool stopLight;

    /// <summary>
    /// Set by entering triggers named Cont1, Cont2 and Cont3. This class only ever sets them true,
    /// and the Finish trigger needs all three before it sets EndGame.finish.
    /// </summary>
    public static bool cont1;
    public static bool cont2;
    public static bool cont3;

    /// <summary>
    /// Each ring flag becomes true once both triggers of its pair have been entered, in either
    /// order (Trig1/Trig2, Trig3/Trig4, Trig5/Trig6).
    /// </summary>
    public static bool ring1;
    public static bool ring2;
    public static bool ring3;

    /// <summary>
    /// stayRing is set while inside TriggerFinish below 2 km/h. stay is set by OnTriggerStay for
    /// any trigger and read then cleared by FixedUpdate, so it covers the trigger contacts since
    /// the previous FixedUpdate. stayCont is set on entering TriggerFinish.
    /// </summary>
    public static bool stayRing;
    public static bool stay;
    public static bool stayCont;

    /// <summary>
    /// Pair-progress flags for the ring triggers. OnTriggerEnter clears both flags of a pair as
    /// soon as that pair completes its ring.
    /// </summary>
    private bool trig1;
    private bool trig2;
    private bool trig3;
    private bool trig4;
    private bool trig5;
    private bool trig6;

    /// <summary>
    /// True between entering the Begin and End triggers; while true, FixedUpdate starts each step
    /// with Drift.dr set.
    /// </summary>
    private bool air;

    /// <summary>
    /// Selects one of six setups (1 to 6) in Start, FixedUpdate and f. Any other value matches no
    /// case, so no object, camera, friction or stuck-check setting is chosen for it.
    /// </summary>
    public static int car = 1;

    private bool brakeButtonPressed;

    /// <summary>
    /// Fetched with the same GetComponent&lt;AudioSource&gt;() call as audioSource. Its volume is
    /// set each FixedUpdate from swCam and muted when EndGame.fail is set.
    /// </summary>
    private AudioSource source;

    /// <summary>
    /// Read as 0, 1 or 2 and mapped to engine volumes of 1, 0.6 and 0.4.
    /// </summary>
    public static int swCam;

    /// <summary>
    /// The body heading turned by 180 degrees and kept in 0..360. The drift test uses it when the
    /// car slides backwards.
    /// </summary>
    private float reversedHeading;
    private float roadHeight;

    /// <summary>
    /// Camera N is enabled only when car equals N; the others are disabled in Start.
    /// </summary>
    public Camera camera1;
    public Camera camera2;
    public Camera camera3;
    public Camera camera4;
    public Camera camera5;
    public Camera camera6;

    public Button left;
    public Button right;
    public Button accelBut;
    public Button brakeBut;
    public Button handbrake;
    public Button pause;

    /// <summary>
    /// Buttons that move the steering mode through the cycle arrows → tilt → wheel → arrows. Each
    /// button works only from the mode before it.
    /// </summary>
    public Button tilt;
    public Button wheel;
    public Button arrows;

    public bool showNormalGizmos;

    /// <summary>
    /// One object per car. Start activates only the one matching car, and FixedUpdate reads input
    /// only when one of these is missing or active.
    /// </summary>
    public GameObject checkForActive1;
    public GameObject checkForActive2;
    public GameObject checkForActive3;
    public GameObject checkForActive4;
    public GameObject checkForActive5;
    public GameObject checkForActive6;
    /// <summary>
    /// Visual wheel transforms. Start stores them in wheels[] in the order FR, FL, BR, BL, and code
    /// below uses indices 0 and 1 as the front pair and 2 and 3 as the rear pair.
    /// </summary>
    public Transform wheelFR;
    public Transform wheelFL;
    public Transform wheelBR;
    public Transform wheelBL;

    /// <summary>
    /// Optional steering-wheel model, rolled on its local z axis by -steer × 100 degrees.
    /// </summary>
    public Transform carSteer;

    public float suspensionDistance = 0.2f;
    public float springs = 1000f;
    public float dampers = 2f;

    public Light[] brakeLights;
    public AudioClip brakeSound;
    public GameObject brakeParticle;
    public AudioSource switchGear;

    /// <summary>
    /// When true, each collider keeps the radius it took from the temporary collider in
    /// SetWheelParams; when false, wheelRadius replaces it.
    /// </summary>
    public bool AutomaticWheelRadius = true;
    public float wheelRadius = 0.25f;

    /// <summary>
    /// Applied to wheels while accel is negative, and to the rear wheels while the brake flag is
    /// set.
    /// </summary>
    public float brakeTorque = 2000f;
    public float wheelWeight = 3f;
    /// <summary>
    /// Centre of mass in local space. Start overwrites y for each car, FixedUpdate rewrites z each
    /// step, and the value is pushed to the rigidbody at the next FixedUpdate.
    /// </summary>
    public Vector3 shiftCentre = new Vector3(0f, -0.25f, 0f);

    public float maxSteerAngle = 40f;

    /// <summary>
    /// Automatic shifting goes up above shiftUpRPM while throttle is positive, and down below
    /// shiftDownRPM while in gear 2 or higher. idleRPM is the base of the engine-pitch formula.
    /// </summary>
    public float shiftDownRPM = 1500f;
    public float shiftUpRPM = 2500f;
    public float idleRPM = 500f;
    public float stiffness = 0.5f;
    /// <summary>
    /// Ratio per gear; currentGear indexes it. Index 0 is negative, so reverse flips the torque
    /// sign, and indices 1 to 5 are forward ratios that fall with each gear.
    /// </summary>
    public float[] gears = new float[] { -10f, 9f, 6f, 4.5f, 3f, 2.5f };
    public bool automatic = true;

    /// <summary>
    /// Torque multiplier chosen by motorRPM / efficiencyTableStep and clamped to the table's range.
    /// For example, 1900 rpm gives index 7 (1900/250 = 7.6), which gives 1.0, while 5200 rpm gives
    /// index 20, which gives 0.1.
    /// </summary>
    private float[] efficiencyTable = new float[]
	{
		0.6f,
		0.65f,
		0.7f,
		0.75f,
		0.8f,
		0.85f,
		0.9f,
		1f,
		1f,
		0.95f,
		0.8f,
		0.7f,
		0.6f,
		0.5f,
		0.45f,
		0.4f,
		0.36f,
		0.33f,
		0.3f,
		0.2f,
		0.1f,
		0.05f
	};

    private float efficiencyTableStep = 250f;

    /// <summary>
    /// Steering input mode: 0 is the accelerometer, 1 is the on-screen wheel (Button.angle), and 2
    /// is the left/right buttons.
    /// </summary>
    public static int sw;

    /// <summary>
    /// Sideways grip for the front (F) and rear (B) wheels, and forward grip for the rear (BF). All
    /// are recomputed from scratch each FixedUpdate before they are written into the colliders.
    /// </summary>
    private float asymptoteF;
    private float extremumF;

    private float asymptoteB;
    private float extremumB;

    private float asymptoteBF;
    private float extremumBF;

    /// <summary>
    /// Throttle in -1..1 for this step, shared statically. Several steps can overwrite it: the
    /// input axis, the buttons, finish, and the reverse-gear sign flip.
    /// </summary>
    public static float accel;
    /// <summary>
    /// Cleared on every input pass and set only while EndGame.finish is true. It holds the car with
    /// brake torque and freezes throttle-driven motor torque.
    /// </summary>
    public static bool brake;

    [HideInInspector]
    public int currentGear = 1;

    private bool hBrake;

    /// <summary>
    /// Steering in roughly -1..1. Grip is chosen from the previous step's value, because the grip
    /// block runs before this step's input is read.
    /// </summary>
    private float steer;

    /// <summary>
    /// Copied from Accel.accel at the start of each FixedUpdate and scaled by gear ratio and
    /// efficiency to give motor torque.
    /// </summary>
    private float torque;

    public JWheelDrive wheelDrive;

    /// <summary>
    /// Time.timeSinceLevelLoad before which any shift request is ignored: 1 s after an upshift and
    /// 0.1 s after a downshift.
    /// </summary>
    private float shiftDelay;

    private AudioSource audioSource;

    [HideInInspector]
    public float motorRPM;

    public static float speed;

    /// <summary>
    /// Target wheel RPM, smoothed 10% per step toward 5500 × accel and forced to 0 while braking.
    /// Motor torque is cut on any driven wheel spinning faster than it.
    /// </summary>
    private float wantedRPM;

    /// <summary>
    /// Wheel rotation saved while rolling freely, and given back to wheels while they brake so the
    /// visual spin stops.
    /// </summary>
    private float curRotation;

    /// <summary>
    /// Smoothed braking level. Values above 3 let the rear skid effects run.
    /// </summary>
    private float brakeIntensity;

    private VehicleControl.WheelData[] wheels;
    /// <summary>
    /// Skid effect objects indexed like wheels[]. Only indices 2 and 3, the rear wheels, are ever
    /// filled.
    /// </summary>
    private GameObject[] Particle = new GameObject[4];

    /// <summary>
    /// Pairs a visual wheel transform with the WheelCollider object built for it, along with
    /// per-wheel steering, drive and animation state.
    /// </summary>
    private class WheelData
    {
        public Transform transform;

        public GameObject go;

        public WheelCollider col;

        /// <summary>
        /// Local position of the collider object when it was created. An airborne wheel hangs
        /// suspensionDistance below its y.
        /// </summary>
        public Vector3 startPos;

        public float rotation;

        public float maxSteer;

        public bool motor;

        /// <summary>
        /// The visual wheel's local y at setup. It is the upper clamp when the visual is placed on
        /// the ground, so the wheel never sits above its rest height.
        /// </summary>
        public float curY;
    }

    /// <summary>
    /// Builds a child object named WheelCollider at the wheel's position with the car's rotation,
    /// and gives it a new collider with zero motor torque. The radius comes from a temporary
    /// WheelCollider added to the visual wheel, copied over and then destroyed with Object.Destroy,
    /// which removes it only at the end of the frame. The curY argument is overwritten with the
    /// wheel's local y. Throws if the wheel transform is null.
    /// </summary>
    private VehicleControl.WheelData SetWheelParams(Transform wheel, float maxSteer, bool motor, float curY)
    {
        if (wheel == null)
        {
            throw new Exception("wheel not connected to script!");
        }
        VehicleControl.WheelData result = new VehicleControl.WheelData();
        GameObject colliderObject = new GameObject("WheelCollider");
        colliderObject.transform.parent = base.transform;
        colliderObject.transform.position = wheel.position;
        colliderObject.transform.eulerAngles = base.transform.eulerAngles;
        curY = wheel.transform.localPosition.y;
        wheel.transform.gameObject.AddComponent<WheelCollider>();
        WheelCollider wheelCollider = colliderObject.AddComponent<WheelCollider>();
        wheelCollider.transform.localScale = wheel.transform.localScale;
        wheelCollider.radius = wheel.transform.GetComponent<WheelCollider>().radius;
        UnityEngine.Object.Destroy(wheel.transform.GetComponent<WheelCollider>());
        wheelCollider.motorTorque = 0f;
        result.transform = wheel;
        result.curY = curY;
        result.go = colliderObject;
        result.col = wheelCollider;
        result.startPos = colliderObject.transform.localPosition;
        result.maxSteer = maxSteer;
        result.motor = motor;
        return result;
    }

    private void Start()
    {
        this.source = base.GetComponent<AudioSource>();
        // Only the case that matches car turns its object and camera on and the rest off. It also
        // sets the centre-of-mass height, for example -0.1 for cars 1 to 3 and 1.3 for car 4.
        switch (VehicleControl.car)
        {
            case 1:
                this.checkForActive1.SetActive(true);
                this.checkForActive2.SetActive(false);
                this.checkForActive3.SetActive(false);
                this.checkForActive4.SetActive(false);
                this.checkForActive5.SetActive(false);
                this.checkForActive6.SetActive(false);
                this.camera1.enabled = true;
                this.camera2.enabled = false;
                this.camera3.enabled = false;
                this.camera4.enabled = false;
                this.camera5.enabled = false;
                this.camera6.enabled = false;
                this.shiftCentre.y = -0.1f;
                break;

            case 2:
                this.checkForActive1.SetActive(false);
                this.checkForActive2.SetActive(true);
                this.checkForActive3.SetActive(false);
                this.checkForActive4.SetActive(false);
                this.checkForActive5.SetActive(false);
                this.checkForActive6.SetActive(false);
                this.camera1.enabled = false;
                this.camera2.enabled = true;
                this.camera3.enabled = false;
                this.camera4.enabled = false;
                this.camera5.enabled = false;
                this.camera6.enabled = false;
                this.shiftCentre.y = -0.1f;
                break;

            case 3:
                this.checkForActive1.SetActive(false);
                this.checkForActive2.SetActive(false);
                this.checkForActive3.SetActive(true);
                this.checkForActive4.SetActive(false);
                this.checkForActive5.SetActive(false);
                this.checkForActive6.SetActive(false);
                this.camera1.enabled = false;
                this.camera2.enabled = false;
                this.camera3.enabled = true;
                this.camera4.enabled = false;
                this.camera5.enabled = false;
                this.camera6.enabled = false;
                this.shiftCentre.y = -0.1f;
                break;

            case 4:
                this.checkForActive1.SetActive(false);
                this.checkForActive2.SetActive(false);
                this.checkForActive3.SetActive(false);
                this.checkForActive4.SetActive(true);
                this.checkForActive5.SetActive(false);
                this.checkForActive6.SetActive(false);
                this.camera1.enabled = false;
                this.camera2.enabled = false;
                this.camera3.enabled = false;
                this.camera4.enabled = true;
                this.camera5.enabled = false;
                this.camera6.enabled = false;
                this.shiftCentre.y = 1.3f;
                break;

            case 5:
                this.checkForActive1.SetActive(false);
                this.checkForActive2.SetActive(false);
                this.checkForActive3.SetActive(false);
                this.checkForActive4.SetActive(false);
                this.checkForActive5.SetActive(true);
                this.checkForActive6.SetActive(false);
                this.camera1.enabled = false;
                this.camera2.enabled = false;
                this.camera3.enabled = false;
                this.camera4.enabled = false;
                this.camera5.enabled = true;
                this.camera6.enabled = false;
                this.shiftCentre.y = -1f;
                break;

            case 6:
                this.checkForActive1.SetActive(false);
                this.checkForActive2.SetActive(false);
                this.checkForActive3.SetActive(false);
                this.checkForActive4.SetActive(false);
                this.checkForActive5.SetActive(false);
                this.checkForActive6.SetActive(true);
                this.camera1.enabled = false;
                this.camera2.enabled = false;
                this.camera3.enabled = false;
                this.camera4.enabled = false;
                this.camera5.enabled = false;
                this.camera6.enabled = true;
                this.shiftCentre.y = -1.1f;
                break;
        }

        // roadHeight is the height at or below which Update flags OutRoad. Only cars 1 to 3 set it;
        // the others keep 0.
        if (VehicleControl.car == 1)
        {
            this.roadHeight = -0.017f;
        }
        if (VehicleControl.car == 2)
        {
            this.roadHeight = 0.0152f;
        }
        if (VehicleControl.car == 3)
        {
            this.roadHeight = 0f;
        }

        // The order matters: indices 0 and 1 are treated as front wheels and 2 and 3 as rear
        // wheels throughout FixedUpdate and OnTriggerEnter.
        this.wheels = new VehicleControl.WheelData[4];
        // Drive layout: All drives both axles, Front only wheels 0 and 1, and Back only wheels 2
        // and 3.
        bool motorFront = this.wheelDrive == JWheelDrive.Front || this.wheelDrive == JWheelDrive.All;
        bool motorBack = this.wheelDrive == JWheelDrive.Back || this.wheelDrive == JWheelDrive.All;
        this.wheels[0] = this.SetWheelParams(this.wheelFR, this.maxSteerAngle, motorFront, this.wheelFR.localPosition.y);
        this.wheels[1] = this.SetWheelParams(this.wheelFL, this.maxSteerAngle, motorFront, this.wheelFL.localPosition.y);
        // The rear wheels get maxSteer 0, so both steering formulas in FixedUpdate always give
        // them a steer angle of 0.
        this.wheels[2] = this.SetWheelParams(this.wheelBR, 0f, motorBack, this.wheelBR.localPosition.y);
        this.wheels[3] = this.SetWheelParams(this.wheelBL, 0f, motorBack, this.wheelBL.localPosition.y);
        foreach (VehicleControl.WheelData wheelData in this.wheels)
        {
            WheelCollider col = wheelData.col;
            col.suspensionDistance = this.suspensionDistance;
            // JointSpring is a struct, so it is changed on a copy and assigned back; changing it
            // in place would not reach the collider.
            JointSpring suspensionSpring = col.suspensionSpring;
            suspensionSpring.spring = this.springs;
            suspensionSpring.damper = this.dampers;
            col.suspensionSpring = suspensionSpring;
            if (!this.AutomaticWheelRadius)
            {
                col.radius = this.wheelRadius;
            }
            col.mass = this.wheelWeight;
            // The forward curve here leaves extremumValue as it was. FixedUpdate later rewrites
            // both the rear forward values and the sideways values every step.
            WheelFrictionCurve forwardFriction = col.forwardFriction;
            forwardFriction.asymptoteValue = 10000f;
            forwardFriction.extremumSlip = 2f;
            forwardFriction.asymptoteSlip = 20f;
            forwardFriction.stiffness = this.stiffness;
            col.forwardFriction = forwardFriction;
            // Like the forward curve, the sideways curve is a struct copy that must be assigned back.
            WheelFrictionCurve sidewaysFriction = col.sidewaysFriction;
            sidewaysFriction.asymptoteValue = 10000f;
            sidewaysFriction.asymptoteSlip = 2f;
            sidewaysFriction.stiffness = this.stiffness;
            col.sidewaysFriction = sidewaysFriction;
        }
        this.audioSource = base.GetComponent<AudioSource>();
    }

    private void Update()
    {
        VehicleControl.OutRoad = false;
        if (base.transform.position.y <= this.roadHeight)
        {
            VehicleControl.OutRoad = true;
        }
        // Rigidbody speed is in m/s; multiplying by 3.6 gives km/h, so 10 m/s reads as 36. Every
        // km/h threshold in this class compares against this value.
        VehicleControl.speed = base.rigidbody.velocity.magnitude * 3.6f;
        // Keyboard shifting runs in manual and automatic mode alike, and is subject to the same
        // shiftDelay as automatic shifts.
        if (Input.GetKeyDown("page up"))
        {
            this.ShiftUp();
        }
        if (Input.GetKeyDown("page down"))
        {
            this.ShiftDown();
        }
    }

    /// <summary>
    /// Moves up one gear unless shiftDelay has not yet passed or the top index is already reached.
    /// After a shift, further shifts are blocked for 1 s; for example, a shift at t = 10 blocks
    /// others until t = 11.
    /// </summary>
    public void ShiftUp()
    {
        float timeSinceLevelLoad = Time.timeSinceLevelLoad;
        if (timeSinceLevelLoad < this.shiftDelay)
        {
            return;
        }
        if (this.currentGear < this.gears.Length - 1)
        {
            if (!this.switchGear.isPlaying)
            {
            }
            this.currentGear++;
            this.shiftDelay = timeSinceLevelLoad + 1f;
        }
    }

    /// <summary>
    /// Moves down one gear, into reverse from gear 1, unless shiftDelay has not passed or the gear
    /// is already 0. It plays the switchGear sound if it isn't already playing, and blocks further
    /// shifts for 0.1 s.
    /// </summary>
    public void ShiftDown()
    {
        float timeSinceLevelLoad = Time.timeSinceLevelLoad;
        if (timeSinceLevelLoad < this.shiftDelay)
        {
            return;
        }
        if (this.currentGear > 0)
        {
            if (!this.switchGear.isPlaying)
            {
                this.switchGear.audio.Play();
            }
            this.currentGear--;
            this.shiftDelay = timeSinceLevelLoad + 0.1f;
        }
    }

    private void FixedUpdate()
    {
        // Engine volume follows swCam. A failed game overrides it with silence, because that check
        // runs afterwards.
        if (VehicleControl.swCam == 2)
        {
            this.source.volume = 0.4f;
        }
        if (VehicleControl.swCam == 0)
        {
            this.source.volume = 1f;
        }
        if (VehicleControl.swCam == 1)
        {
            this.source.volume = 0.6f;
        }

        if (EndGame.fail)
        {
            this.source.volume = 0f;
        }
        // Stuck check, skipped while any trigger is touched. When the car is above its car's
        // height limit and below 1 km/h, f is scheduled 2 s later. The IsInvoking guard keeps only
        // one call pending, and f checks the same condition again before failing.
        if (!VehicleControl.stay)
        {
            switch (VehicleControl.car)
            {
                case 1:
                    if (base.transform.position.y > 0.36f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;

                case 2:
                    if (base.transform.position.y > 0.33f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;

                case 3:
                    if (base.transform.position.y > 0.41f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;

                case 4:
                    if (base.transform.position.y > -0.95f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;

                case 5:
                    if (base.transform.position.y > 1.4f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;

                case 6:
                    if (base.transform.position.y > 1.4f && VehicleControl.speed < 1f && !base.IsInvoking("f"))
                    {
                        base.Invoke("f", 2f);
                    }
                    break;
            }
        }

        // Cleared after use, so the stuck check skips only the steps following trigger contact.
        VehicleControl.stay = false;
        this.torque = Accel.accel;
        // A pitch angle read between 90 and 270 degrees while under 2 km/h sets EndGame.fail.
        if (base.transform.eulerAngles.x > 90f && base.transform.eulerAngles.x < 270f && VehicleControl.speed < 2f)
        {
            EndGame.fail = true;
        }
        // Heading of horizontal motion in degrees: Atan2(x, z) gives 0 along +z and 90 along +x,
        // and negative results are moved into 0..360. For example, velocity (-1, 0, 0) gives -90,
        // which becomes 270.
        float flatSpeed = Mathf.Sqrt(base.rigidbody.velocity.x * base.rigidbody.velocity.x + base.rigidbody.velocity.z * base.rigidbody.velocity.z);
        float dirX = base.rigidbody.velocity.x / flatSpeed;
        float moveAngle = Mathf.Atan2(dirX, base.rigidbody.velocity.z / flatSpeed) * 180f / Mathf.PI;
        if (moveAngle < 0f)
        {
            moveAngle = 360f - Mathf.Abs(moveAngle);
        }
        // Drift.dr is rebuilt each step. It starts true only while air is set; the slip tests
        // below can only set it further, except the reverse block and the handbrake test.
        Drift.dr = false;
        if (this.air)
        {
            Drift.dr = true;
        }
        // Pairs of slip angle and speed: more than 14° above 85 km/h, more than 10° above 150
        // km/h, or more than 25° above 45 km/h counts as a drift. Car 5 needs higher speeds for
        // the same angles.
        float driftSpeedLow = 85f;
        float driftSpeedHigh = 150f;
        float driftSpeedWide = 45f;
        if (VehicleControl.car == 5)
        {
            driftSpeedLow = 105f;
            driftSpeedHigh = 185f;
            driftSpeedWide = 60f;
        }
        // When the plain difference between motion and heading is under 180°, it is the slip angle
        // itself.
        if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) < 180f)
        {
            if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) > 14f && VehicleControl.speed > driftSpeedLow)
            {
                Drift.dr = true;
            }
            if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) > 10f && VehicleControl.speed > driftSpeedHigh)
            {
                Drift.dr = true;
            }
            if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) > 25f && VehicleControl.speed > driftSpeedWide)
            {
                Drift.dr = true;
            }
        }
        // When the gap is 180° or more, the angles lie across the 0/360 seam, and the one above
        // 340 is shifted down by 360. For example, heading 355 with motion 5 gives 5 - (-5) = 10°.
        // A seam case with neither angle above 340 sets nothing.
        if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) >= 180f)
        {
            if (base.transform.eulerAngles.y > 340f)
            {
                if (Mathf.Abs(moveAngle - (base.transform.eulerAngles.y - 360f)) > 14f && VehicleControl.speed > driftSpeedLow)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - (base.transform.eulerAngles.y - 360f)) > 10f && VehicleControl.speed > driftSpeedHigh)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - (base.transform.eulerAngles.y - 360f)) > 25f && VehicleControl.speed > driftSpeedWide)
                {
                    Drift.dr = true;
                }
            }
            if (moveAngle > 340f)
            {
                if (Mathf.Abs(moveAngle - 360f - base.transform.eulerAngles.y) > 14f && VehicleControl.speed > driftSpeedLow)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - 360f - base.transform.eulerAngles.y) > 10f && VehicleControl.speed > driftSpeedHigh)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - 360f - base.transform.eulerAngles.y) > 25f && VehicleControl.speed > driftSpeedWide)
                {
                    Drift.dr = true;
                }
            }
        }
        // More than 120° apart, the shorter way round the 0/360 seam, the car is moving backwards.
        // Drift is re-tested against the reversed heading, with its own thresholds of 20°/75 km/h,
        // 17°/120 km/h and 35°/35 km/h. For example, heading 30 gives reversedHeading = 210.
        if (Mathf.Abs(moveAngle - base.transform.eulerAngles.y) > 120f && Mathf.Abs(moveAngle - base.transform.eulerAngles.y) < 240f)
        {
            // Any forward-drift result from above, including the air flag, is dropped before the
            // backward test.
            Drift.dr = false;
            // Keeps reversedHeading in 0..360: heading 200 gives 20, and heading 30 gives 210.
            if (base.transform.eulerAngles.y >= 180f)
            {
                this.reversedHeading = base.transform.eulerAngles.y - 180f;
            }
            if (base.transform.eulerAngles.y < 180f)
            {
                this.reversedHeading = base.transform.eulerAngles.y + 180f;
            }
            if (Mathf.Abs(moveAngle - this.reversedHeading) < 180f)
            {
                if (Mathf.Abs(moveAngle - this.reversedHeading) > 20f && VehicleControl.speed > 75f)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - this.reversedHeading) > 17f && VehicleControl.speed > 120f)
                {
                    Drift.dr = true;
                }
                if (Mathf.Abs(moveAngle - this.reversedHeading) > 35f && VehicleControl.speed > 35f)
                {
                    Drift.dr = true;
                }
            }
            // Same seam handling as the forward test, applied to reversedHeading.
            if (Mathf.Abs(moveAngle - this.reversedHeading) >= 180f)
            {
                if (this.reversedHeading > 340f)
                {
                    if (Mathf.Abs(moveAngle - (this.reversedHeading - 360f)) > 20f && VehicleControl.speed > 75f)
                    {
                        Drift.dr = true;
                    }
                    if (Mathf.Abs(moveAngle - (this.reversedHeading - 360f)) > 17f && VehicleControl.speed > 120f)
                    {
                        Drift.dr = true;
                    }
                    if (Mathf.Abs(moveAngle - (this.reversedHeading - 360f)) > 35f && VehicleControl.speed > 35f)
                    {
                        Drift.dr = true;
                    }
                }
                if (moveAngle > 340f)
                {
                    if (Mathf.Abs(moveAngle - 360f - this.reversedHeading) > 20f && VehicleControl.speed > 75f)
                    {
                        Drift.dr = true;
                    }
                    if (Mathf.Abs(moveAngle - 360f - this.reversedHeading) > 17f && VehicleControl.speed > 120f)
                    {
                        Drift.dr = true;
                    }
                    if (Mathf.Abs(moveAngle - 360f - this.reversedHeading) > 35f && VehicleControl.speed > 35f)
                    {
                        Drift.dr = true;
                    }
                }
            }
        }
        // Grip is set per car. The asymptote is half the extremum for every car, and front and
        // rear start equal.
        this.hBrake = false;
        switch (VehicleControl.car)
        {
            case 1:
                this.asymptoteF = 2200f;
                this.extremumF = 4400f;
                this.asymptoteB = 2200f;
                this.extremumB = 4400f;
                break;

            case 2:
                this.asymptoteF = 1800f;
                this.extremumF = 3600f;
                this.asymptoteB = 1800f;
                this.extremumB = 3600f;
                break;

            case 3:
                this.asymptoteF = 2600f;
                this.extremumF = 5200f;
                this.asymptoteB = 2600f;
                this.extremumB = 5200f;
                break;

            case 4:
                this.asymptoteF = 2000f;
                this.extremumF = 4000f;
                this.asymptoteB = 2000f;
                this.extremumB = 4000f;
                break;

            case 5:
                this.asymptoteF = 1500f;
                this.extremumF = 3000f;
                this.asymptoteB = 1500f;
                this.extremumB = 3000f;
                break;

            case 6:
                this.asymptoteF = 4800f;
                this.extremumF = 9600f;
                this.asymptoteB = 4800f;
                this.extremumB = 9600f;
                break;
        }
        // Below 40 km/h, sharp steering raises sideways grip. The 0.7 test runs after the 0.5
        // test, so the stronger values win when both apply.
        if (VehicleControl.speed < 40f && Mathf.Abs(this.steer) > 0.5f)
        {
            this.asymptoteF = 2500f;
            this.extremumF = 5000f;
            this.asymptoteB = 2500f;
            this.extremumB = 5000f;
        }
        if (VehicleControl.speed < 40f && Mathf.Abs(this.steer) > 0.7f)
        {
            this.asymptoteF = 4500f;
            this.extremumF = 9000f;
            this.asymptoteB = 4500f;
            this.extremumB = 9000f;
        }
        this.asymptoteBF = 10000f;
        this.extremumBF = 20000f;
        // Near-straight steering (under 0.05) gives every curve the top value, overriding the car
        // and low-speed settings.
        if (Mathf.Abs(this.steer) < 0.05f)
        {
            this.asymptoteF = 10000f;
            this.extremumF = 20000f;
            this.asymptoteB = 10000f;
            this.extremumB = 20000f;
            this.asymptoteBF = 10000f;
            this.extremumBF = 20000f;
        }
        // With the handbrake held and steering over 0.1, rear grip drops to 1000/2000 while front
        // grip is maxed, so the rear slides. Above 4 km/h this also marks a drift.
        if (this.handbrake.IsPressed())
        {
            this.hBrake = true;
            if (Mathf.Abs(this.steer) > 0.1f)
            {
                if (VehicleControl.speed > 4f)
                {
                    Drift.dr = true;
                }
                this.asymptoteB = 1000f;
                this.extremumB = 2000f;
                this.asymptoteBF = 1000f;
                this.extremumBF = 2000f;
                this.asymptoteF = 10000f;
                this.extremumF = 20000f;
            }
        }
        // Uses the z written late in the previous FixedUpdate, because shiftCentre.z is recomputed
        // further down this method.
        base.rigidbody.centerOfMass = this.shiftCentre;
        // The whole input pass runs only when one of the six objects is missing or active.
        // Otherwise steer, accel and brake keep their last values.
        if (this.checkForActive1 == null || this.checkForActive1.active || this.checkForActive2 == null || this.checkForActive2.active || 
            this.checkForActive3 == null || this.checkForActive3.active || this.checkForActive4 == null || this.checkForActive4.active ||
             this.checkForActive5 == null || this.checkForActive5.active || this.checkForActive6 == null || this.checkForActive6.active)
        {

            Vector3 localScale = handbrake.transform.localScale;
            localScale.x = 0.125f;
            localScale.y = 0.22f;
            handbrake.transform.localScale = localScale;

            // Tilt mode: the accelerometer x is doubled and clamped, so a 0.25 tilt gives steer
            // 0.5. The on-screen wheel angle is reset so switching to it starts centred.
            if (VehicleControl.sw == 0)
            {
                Vector3 position = handbrake.transform.position;
                position.x = 0.09f;
                position.y = 0.8f;
                handbrake.transform.position = position;
                Button.angle = 0f;
                this.steer = Mathf.Clamp(Input.acceleration.x * 2f, -1f, 1f);
            }
            if (VehicleControl.sw == 1)
            {
                Vector3 position = handbrake.transform.position;
                position.x = 0.74f;
                position.y = 0.65f;
                handbrake.transform.position = position;
                // When Button.move or Button.moveT is false, the wheel angle moves back toward 0
                // by 4.5 per step without crossing it. For example, 10 becomes 5.5, then 1, then
                // 0.
                if (!Button.move || !Button.moveT)
                {
                    if (Button.angle < 0f)
                    {
                        Button.angle += 4.5f;
                        if (Button.angle > 0f)
                        {
                            Button.angle = 0f;
                        }
                    }
                    if (Button.angle > 0f)
                    {
                        Button.angle -= 4.5f;
                        if (Button.angle < 0f)
                        {
                            Button.angle = 0f;
                        }
                    }
                }
                // A wheel angle of 400 gives full lock; turning the wheel clockwise steers right.
                // For example, 200 gives steer 0.5. No clamp is applied here.
                this.steer = Button.angle / 400f;
            }

            // Arrow mode ramps steer by 0.03 per step toward ±1 and back toward 0 on release. Full
            // lock takes 34 steps. Holding both buttons adds and subtracts 0.03, leaving steer
            // unchanged.
            if (VehicleControl.sw == 2)
            {
                Vector3 position = handbrake.transform.position;
                position.x = 0.74f;
                position.y = 0.65f;
                handbrake.transform.position = position;
                if (this.right.IsPressed())
                {
                    this.steer += 0.03f;
                }
                else if (this.steer > 0f)
                {
                    this.steer -= 0.03f;
                    if (this.steer < 0f)
                    {
                        this.steer = 0f;
                    }
                }
                if (this.steer > 1f)
                {
                    this.steer = 1f;
                }
                if (this.left.IsPressed())
                {
                    this.steer -= 0.03f;
                }
                else if (this.steer < 0f)
                {
                    this.steer += 0.03f;
                    if (this.steer > 0f)
                    {
                        this.steer = 0f;
                    }
                }
                if (this.steer < -1f)
                {
                    this.steer = -1f;
                }
            }

            // The Vertical input axis gives the base throttle. The on-screen accelerator overrides
            // it with full throttle only while speed is below MaxSpeed.maxSpeed.
            VehicleControl.accel = Input.GetAxis("Vertical");

            if (this.accelBut.IsPressed() && VehicleControl.speed < MaxSpeed.maxSpeed)
            {
                VehicleControl.accel = 1f;
            }

            VehicleControl.stopLight = false;
            this.brakeButtonPressed = false;
            // Holding the brake button lights the stop lamps and leaves accel at -0.5 after the
            // clamp. A negative accel brakes all four wheels further down.
            if (this.brakeBut.IsPressed())
            {
                this.brakeButtonPressed = true;
                VehicleControl.stopLight = true;
                VehicleControl.accel = -1f;

                if (VehicleControl.accel < -0.5f)
                    VehicleControl.accel = -0.5f;
            }
            VehicleControl.brake = false;

            // After finishing, throttle is zeroed and the brake flag holds the car.
            if (EndGame.finish == true)
            {
                VehicleControl.accel = 0;
                VehicleControl.brake = true;
            }

            // The checks run in sequence, so pressing several mode buttons in one step can move
            // through more than one mode.
            if (tilt.IsDownPressed() && VehicleControl.sw == 2) VehicleControl.sw = 0;
            if (wheel.IsDownPressed() && VehicleControl.sw == 0) VehicleControl.sw = 1;
            if (arrows.IsDownPressed() && VehicleControl.sw == 1) VehicleControl.sw = 2;
        }

        // Steer 0.5 turns the steering-wheel model by -50°.
        if (this.carSteer)
        {
            this.carSteer.localEulerAngles = new Vector3(0f, 0f, -this.steer * 100f);
        }

        // Lamps move 10% per step toward 8 while braking, reversing or below 1 km/h, and toward 0
        // otherwise.
        foreach (Light light in this.brakeLights)
        {
            if (VehicleControl.brake || VehicleControl.accel < 0f || VehicleControl.speed < 1f)
            {
                light.intensity = Mathf.Lerp(light.intensity, 8f, 0.1f);
            }
            else
            {
                light.intensity = Mathf.Lerp(light.intensity, 0f, 0.1f);
            }
        }
        // The automatic gearbox moves from gear 1 into reverse, or from reverse into gear 1, only
        // below 5 km/h when the throttle sign asks for it. Otherwise it shifts on RPM, and
        // automatic downshifts stop at gear 1.
        if (this.automatic && this.currentGear == 1 && VehicleControl.accel < 0f)
        {
            if (VehicleControl.speed < 5f)
            {
                this.ShiftDown();
            }
        }
        else
        {
            if (this.automatic && this.currentGear == 0 && VehicleControl.accel > 0f)
            {
                if (VehicleControl.speed < 5f)
                {
                    this.ShiftUp();
                }
            }
            else
            {
                if (this.automatic && this.motorRPM > this.shiftUpRPM && VehicleControl.accel > 0f && !VehicleControl.brake)
                {
                    this.ShiftUp();
                }
                else
                {
                    if (this.automatic && this.motorRPM < this.shiftDownRPM && this.currentGear > 1)
                    {
                        this.ShiftDown();
                    }
                }
            }
        }
        // In reverse below -10 × gears[0] km/h (100 with the default ratio), accel's sign is
        // flipped for the rest of the step. That changes wantedRPM and the brake tests, but not
        // torque, which comes from Accel.accel.
        if (this.currentGear == 0)
        {
            this.shiftCentre.z = -VehicleControl.accel / 3f;
            if (VehicleControl.speed < this.gears[0] * -10f)
            {
                VehicleControl.accel = -VehicleControl.accel;
            }
        }
        else
        {
            // The forward centre-of-mass shift shrinks with gear: full throttle gives z = -0.5 in
            // gear 1 and -0.1 in gear 5.
            this.shiftCentre.z = -(VehicleControl.accel / this.currentGear) / 2f;
        }
        // Exponential smoothing: starting from 0 at full throttle, wantedRPM goes to 550, then
        // 1045, and approaches 5500.
        this.wantedRPM = 5500f * VehicleControl.accel * 0.1f + this.wantedRPM * 0.9f;
        float rpmSum = 0f;
        int motorWheelCount = 0;
        bool grounded = false;
        int wheelIndex = 0;
        foreach (VehicleControl.WheelData wheelData in this.wheels)
        {
            WheelCollider col = wheelData.col;
            if (wheelData.motor)
            {
                // While the brake flag is set in reverse or first gear, engine RPM comes from
                // idleRPM × accel instead of wheel RPM. The centre of mass wobbles with PingPong
                // while that sum is above 1.
                if (VehicleControl.brake && this.currentGear < 2)
                {
                    rpmSum += VehicleControl.accel * this.idleRPM;
                    if (rpmSum > 1f)
                    {
                        this.shiftCentre.z = Mathf.PingPong(Time.time * (VehicleControl.accel * 10f), 1f) - 0.5f;
                    }
                    else
                    {
                        this.shiftCentre.z = 0f;
                    }
                }
                else
                {
                    rpmSum += col.rpm;
                }
                motorWheelCount++;
            }
            // Negative throttle brakes every wheel; the brake flag alone brakes only the rear
            // pair. A braked wheel gets brakeTorque, zeroes wantedRPM and takes the saved
            // curRotation.
            if (VehicleControl.brake || VehicleControl.accel < 0f)
            {
                if (VehicleControl.accel < 0f || (VehicleControl.brake && (wheelData == this.wheels[2] || wheelData == this.wheels[3])))
                {
                    if (VehicleControl.brake && VehicleControl.accel > 0f)
                    {
                        // brakeIntensity rises while braking. Above 3 it triggers the rear skid
                        // effects.
                        this.brakeIntensity = Mathf.Lerp(this.brakeIntensity, 10f, VehicleControl.accel * Time.deltaTime);
                    }
                    else
                    {
                        // Apart from braking while accel is positive, brakeIntensity eases toward
                        // 5 at a rate of 0.2 × deltaTime.
                        this.brakeIntensity = Mathf.Lerp(this.brakeIntensity, 5f, 0.2f * Time.deltaTime);
                    }
                    this.wantedRPM = 0f;
                    col.brakeTorque = this.brakeTorque;
                    wheelData.rotation = this.curRotation;
                }
            }
            else
            {
                // A free wheel gets a brake torque of 1 under any throttle and 200 when accel is
                // exactly 0, so a coasting car slows down.
                col.brakeTorque = (VehicleControl.accel != 0f) ? 1f : 200f;
                // brakeIntensity eases toward 0 when stopped, 3 up to 20 km/h, and 1 above that.
                this.brakeIntensity = (VehicleControl.speed <= 1f) ? Mathf.Lerp(this.brakeIntensity, 0f, 0.01f) : ((VehicleControl.speed <= 20f) ? Mathf.Lerp(this.brakeIntensity, 3f, 0.01f) : Mathf.Lerp(this.brakeIntensity, 1f, 0.01f));
                // Saves this wheel's rotation, which braked wheels take later, so a braked wheel's
                // visual keeps the last free-rolling angle.
                this.curRotation = wheelData.rotation;
            }
            // The handbrake clamps the front pair (indices 0 and 1) with a fixed 3000 torque,
            // overriding the braking above.
            if (this.hBrake && (wheelData == this.wheels[0] || wheelData == this.wheels[1]))
            {
                col.brakeTorque = 3000f;
            }
            // Only the rear wheels get new forward grip values here; the front wheels keep the
            // asymptote from Start. Both pairs get the same slip points and stiffness.
            WheelFrictionCurve forwardFriction = col.forwardFriction;
            forwardFriction.extremumSlip = 2f;
            forwardFriction.asymptoteSlip = 20f;
            if (wheelData == this.wheels[2] || wheelData == this.wheels[3])
            {
                forwardFriction.asymptoteValue = this.asymptoteBF;
                forwardFriction.extremumValue = this.extremumBF;
            }
            forwardFriction.stiffness = this.stiffness;
            col.forwardFriction = forwardFriction;
            // Together, the hBrake and non-hBrake branches give each wheel its pair's sideways
            // values on every step. The handbrake case only differs through the values set
            // earlier.
            WheelFrictionCurve sidewaysFriction = col.sidewaysFriction;
            if (!this.hBrake)
            {
                if (wheelData == this.wheels[2] || wheelData == this.wheels[3])
                {
                    sidewaysFriction.asymptoteValue = this.asymptoteB;
                    sidewaysFriction.extremumValue = this.extremumB;
                }
                if (wheelData == this.wheels[0] || wheelData == this.wheels[1])
                {
                    sidewaysFriction.asymptoteValue = this.asymptoteF;
                    sidewaysFriction.extremumValue = this.extremumF;
                }
            }
            if (this.hBrake && (wheelData == this.wheels[2] || wheelData == this.wheels[3]))
            {
                sidewaysFriction.asymptoteValue = this.asymptoteB;
                sidewaysFriction.extremumValue = this.extremumB;
            }
            if (this.hBrake && (wheelData == this.wheels[0] || wheelData == this.wheels[1]))
            {
                sidewaysFriction.asymptoteValue = this.asymptoteF;
                sidewaysFriction.extremumValue = this.extremumF;
            }
            sidewaysFriction.stiffness = this.stiffness;
            col.sidewaysFriction = sidewaysFriction;
            // rpm × 360 / 60 is degrees per second. For example, 600 rpm over a 0.02 s step turns
            // the visual 72°, wrapped into 0..360.
            wheelData.rotation = Mathf.Repeat(wheelData.rotation + Time.fixedDeltaTime * col.rpm * 360f / 60f, 360f);
            wheelData.transform.localRotation = Quaternion.Euler(wheelData.rotation, col.steerAngle, 0f);
            Vector3 localPosition = wheelData.transform.localPosition;
            WheelHit wheelHit;
            // Rear wheels (index 2 and 3) create their skid object the first time they touch
            // ground. It is a child of the car and carries the brakeSound clip on an added
            // AudioSource.
            if (col.GetGroundHit(out wheelHit))
            {
                if (this.brakeParticle && wheelIndex > 1)
                {
                    if (Particle[wheelIndex] == null)
                    {
                        this.Particle[wheelIndex] = (GameObject)UnityEngine.Object.Instantiate(this.brakeParticle, wheelData.transform.position, Quaternion.identity);
                        this.Particle[wheelIndex].name = "WheelParticle";
                        this.Particle[wheelIndex].transform.parent = base.transform;
                        this.Particle[wheelIndex].AddComponent<AudioSource>().clip = this.brakeSound;
                    }
                    ParticleEmitter emitter = this.Particle[wheelIndex].GetComponent<ParticleEmitter>();
                    // Effects play when braking above 10 km/h, at full throttle below 60 km/h, or
                    // when drifting. The inner check limits the brake-flag and brakeIntensity cases
                    // to rear wheels.
                    if ((VehicleControl.brake || this.brakeIntensity > 3f || VehicleControl.accel < 0f) && VehicleControl.speed > 10f || (VehicleControl.speed < 60f && VehicleControl.accel == 1f || Drift.dr))
                    {
                        // Skid sound volume scales with speed and reaches 1 at 25 km/h.
                        if (VehicleControl.accel < 0f || ((VehicleControl.brake || this.brakeIntensity > 3f) && (wheelData == this.wheels[2] || wheelData == this.wheels[3])) || (VehicleControl.speed < 60f && VehicleControl.accel == 1f || Drift.dr))
                        {
                            if (!this.Particle[wheelIndex].audio.isPlaying)
                            {
                                this.Particle[wheelIndex].audio.Play();
                            }
                            emitter.emit = true;
                            this.Particle[wheelIndex].audio.volume = Mathf.Clamp(VehicleControl.speed / 25f, 0f, 1f);
                        }
                    }
                    else
                    {
                        // When the effect conditions fail, emission stops and the skid volume
                        // fades 10% per step.
                        emitter.emit = false;
                        this.Particle[wheelIndex].audio.volume = Mathf.Lerp(this.Particle[wheelIndex].audio.volume, 0f, 0.1f);
                    }
                }
                // Moves the visual wheel down by the gap between its centre and the contact point,
                // less the radius, so it sits on the ground. For example, at unit scale a centre
                // 0.4 above the hit with radius 0.3 lowers it by 0.1.
                localPosition.y -= Vector3.Dot(wheelData.transform.position - wheelHit.point, Vector3.up / base.transform.lossyScale.x) - col.radius;
                localPosition.y = Mathf.Clamp(localPosition.y, -10f, wheelData.curY);
                // Set once any driven wheel has ground contact.
                grounded = (grounded || wheelData.motor);
            }
            else
            {
                if (this.Particle[wheelIndex] != null && wheelIndex > 1)
                {
                    ParticleEmitter idleEmitter = this.Particle[wheelIndex].GetComponent<ParticleEmitter>();
                    idleEmitter.emit = false;
                }
                // Without ground contact the wheel hangs at full suspension droop below its start
                // height, and any rear skid effect stops emitting.
                localPosition.y = wheelData.startPos.y - this.suspensionDistance;
            }
            // wheelIndex follows the loop position so that Particle slots line up with wheels[]
            // indices.
            wheelIndex++;
            wheelData.transform.localPosition = localPosition;
        }
        // Averages across driven wheels; for example, 300 and 500 rpm give 400. With a single
        // driven wheel the sum is used as it is.
        if (motorWheelCount > 1)
        {
            rpmSum /= motorWheelCount;
        }
        // Moves 5% per step toward |average wheel rpm × gear ratio|. For example, 400 rpm in gear
        // 1 (ratio 9) targets 3600, adding 180 from zero. Any value above 5500 is cut back to
        // 5200.
        this.motorRPM = 0.95f * this.motorRPM + 0.05f * Mathf.Abs(rpmSum * this.gears[this.currentGear]);
        if (this.motorRPM > 5500f)
        {
            this.motorRPM = 5200f;
        }
        // Truncates toward zero and clamps the index into the table's range.
        int tableIndex = (int)(this.motorRPM / this.efficiencyTableStep);
        if (tableIndex >= this.efficiencyTable.Length)
        {
            tableIndex = this.efficiencyTable.Length - 1;
        }
        if (tableIndex < 0)
        {
            tableIndex = 0;
        }
        // Torque scales with input, ratio and efficiency: input 100 in gear 1 at full efficiency
        // gives 900. The negative reverse ratio gives negative torque.
        float newTorque = this.torque * this.gears[this.currentGear] * this.efficiencyTable[tableIndex];
        foreach (VehicleControl.WheelData wheelData in this.wheels)
        {
            WheelCollider col = wheelData.col;
            if (wheelData.motor)
            {
                // A driven wheel turning faster than wantedRPM gets no torque. Otherwise its
                // torque moves 10% toward newTorque, and while the brake flag is set it is left
                // unchanged.
                if (Mathf.Abs(col.rpm) > Mathf.Abs(this.wantedRPM))
                {
                    col.motorTorque = 0f;
                }
                else
                {
                    if (!VehicleControl.brake)
                    {
                        col.motorTorque = col.motorTorque * 0.9f + newTorque * 0.1f;
                    }
                }
            }
            // While the brake flag is set, the wheels ease 2% per step toward the full steer
            // angle.
            if (VehicleControl.brake)
            {
                col.steerAngle = Mathf.Lerp(col.steerAngle, this.steer * wheelData.maxSteer, 0.02f);
            }
            else
            {
                // Otherwise steering lock shrinks with speed. With maxSteerAngle 40 the factor
                // stays 1 up to 40 km/h; at 120 km/h it is 3, giving 13.3° at full lock.
                float steerFactor = Mathf.Clamp(VehicleControl.speed / base.transform.lossyScale.x / this.maxSteerAngle, 1f, this.maxSteerAngle);
                col.steerAngle = this.steer * (wheelData.maxSteer / steerFactor);
            }
        }
        if (this.audioSource != null)
        {
            // Pitch rises by 0.5 across the idle-to-shiftUpRPM band: 1500 rpm gives 1.25 and 2500
            // gives 1.5. Values below idle are held at 1.
            float pitch = Mathf.Clamp(1f + (this.motorRPM - this.idleRPM) / (this.shiftUpRPM - this.idleRPM) * 0.5f, 1f, 10f);
            this.audioSource.pitch = pitch;
            // Volume climbs toward 1 by 0.02 per step after the swCam value has been set.
            this.audioSource.volume = Mathf.MoveTowards(this.audioSource.volume, 1f, 0.02f);
        }
    }

    private void OnDrawGizmos()
    {
        // Draws only in the editor when not playing: a translucent box in the car's local space
        // and a sphere at the centre of mass.
        if (!this.showNormalGizmos || Application.isPlaying)
        {
            return;
        }
        Matrix4x4 matrix = Matrix4x4.TRS(base.transform.position, base.transform.rotation, base.transform.lossyScale);
        Gizmos.matrix = matrix;
        Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
        Gizmos.DrawCube(Vector3.zero, new Vector3(2f, 1.5f, 5f));
        Gizmos.DrawSphere(this.shiftCentre / base.transform.lossyScale.x, 0.2f);
    }

    /// <summary>
    /// Each trigger is matched by exact object name. Cone entries decrement ConeCount.coneCount
    /// once per entry.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == "Begin")
        {
            this.air = true;
        }

        if (collider.gameObject.name == "End")
        {
            this.air = false;
        }

        if (collider.gameObject.name == "Cone")
        {
            ConeCount.coneCount--;
        }

        if (collider.gameObject.name == "Cont1")
        {
            VehicleControl.cont1 = true;
        }
        if (collider.gameObject.name == "Cont2")
        {
            VehicleControl.cont2 = true;
        }
        if (collider.gameObject.name == "Cont3")
        {
            VehicleControl.cont3 = true;
        }

        if (collider.gameObject.name == "Trig1")
        {
            this.trig1 = true;
        }

        if (collider.gameObject.name == "Trig2")
        {
            this.trig2 = true;
        }

        // The pair checks run on every trigger entry, so a ring completes on whichever of its two
        // triggers is entered last.
        if (this.trig1 == true && this.trig2 == true)
        {
            VehicleControl.ring1 = true;
            this.trig1 = false;
            this.trig2 = false;
        }

        if (collider.gameObject.name == "Trig3")
        {
            this.trig3 = true;
        }

        if (collider.gameObject.name == "Trig4")
        {
            this.trig4 = true;
        }
        if (this.trig3 == true && this.trig4 == true)
        {
            VehicleControl.ring2 = true;
            this.trig3 = false;
            this.trig4 = false;
        }

        if (collider.gameObject.name == "Trig5")
        {
            this.trig5 = true;
        }

        if (collider.gameObject.name == "Trig6")
        {
            this.trig6 = true;
        }
        if (this.trig5 == true && this.trig6 == true)
        {
            VehicleControl.ring3 = true;
            this.trig5 = false;
            this.trig6 = false;
        }
        if (collider.gameObject.name == "Finish")
        {
            // Reaching Finish before all three checkpoints does nothing, and the car must enter it
            // again after collecting them.
            if (VehicleControl.cont1 && VehicleControl.cont2 && VehicleControl.cont3)
            {
                EndGame.finish = true;
            }
        }

        if (collider.gameObject.name == "TriggerFinish")
        {
            VehicleControl.stayCont = true;
        }
    }

    /// <summary>
    /// Runs for every trigger the car overlaps, so any trigger contact pauses the stuck check in
    /// FixedUpdate.
    /// </summary>
    private void OnTriggerStay(Collider coll)
    {
        VehicleControl.stay = true;
        if (coll.gameObject.name == "TriggerFinish" && VehicleControl.speed < 2f)
        {
            VehicleControl.stayRing = true;
        }
    }

    /// <summary>
    /// Runs 2 s after the stuck check scheduled it, and sets EndGame.fail only if the car is still
    /// above its car's height limit and below 1 km/h. The limits match those in FixedUpdate, and a
    /// car number outside 1 to 6 never fails here.
    /// </summary>
    private void f()
    {
        switch (VehicleControl.car)
        {
            case 1:
                if (base.transform.position.y > 0.36f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;

            case 2:
                if (base.transform.position.y > 0.33f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;

            case 3:
                if (base.transform.position.y > 0.41f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;

            case 4:
                if (base.transform.position.y > -0.95f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;

            case 5:
                if (base.transform.position.y > 1.4f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;

            case 6:
                if (base.transform.position.y > 1.4f && VehicleControl.speed < 1f)
                {
                    EndGame.fail = true;
                }
                break;
        }
    }
}
