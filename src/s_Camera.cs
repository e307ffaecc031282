/*
 * A third-person orbit camera built on two parent transforms: the grandparent yaws and follows the
 * target, and the parent pitches. The camera sits at a local Z distance behind them. Update turns
 * input into damped orbit speeds, eases the rig toward the target and can swing behind a
 * forward-moving target. It casts rays that pull the camera in or nudge the orbit away from walls,
 * then clamps pitch and writes the rotations. A spinner drawn by OnGUI pulses whenever the save
 * object's m_saveName changes.
 */
using UnityEngine;

public class s_Camera : MonoBehaviour
{
    #region Variables
    //Editor
    public GameObject m_target = null;
    public string m_saveName = string.Empty;
    /// <summary>
    /// This multiplier turns orbit speed into degrees per second when the absolute angles are
    /// updated.
    /// </summary>
    public float m_speedUp = 15f;
    /// <summary>
    /// A per-frame damping factor on orbit speed. At 0.95, about five percent of the speed is lost
    /// each frame.
    /// </summary>
    public float m_speedDown = 0.95f;
    /// <summary>
    /// A divisor for distance easing. Each frame the camera is enabled, the distance moves 1/20 of
    /// the way to its target.
    /// </summary>
    public float m_distanceEase = 20f;
    public float m_minimumDistance = 4f;

    /// <summary>
    /// Added to the target position, so the rig aims above the target.
    /// </summary>
    public Vector3 m_offset = new Vector3(0f, 3.2f, 0f);

    public bool m_invertX = true;
    public bool m_invertY = true;

    public bool m_doMoveBehind = true;
    public bool m_doPushing = true;

    /// <summary>
    /// The angle in degrees for the four side rays. The up and down rays use twice this value; the
    /// left and right rays use half of it.
    /// </summary>
    public float m_detectorRange = 10f;

    public Texture m_loadSpinTexture = null;
    public GameObject m_saveSpotObject = null;

    /// <summary>
    /// The spinner's rotation in degrees, which grows by 300 per second.
    /// </summary>
    private float m_loadSpinAngle = 0f;
    
    Vector3 m_focusOffset = new Vector3(0, 0, 0);
    private float m_positionEaseSpeed = 5f;
    /// <summary>
    /// Start overwrites this from the "Camera Option" preference to choose the invert flags.
    /// </summary>
    int m_CameraContolOption = 3;

    Color m_loadSpinColour = Color.white;
    /// <summary>
    /// Seconds left of the pulsing spinner. It is set to 2 when a save name change is seen.
    /// </summary>
    private float m_loadSpinTimer = 0f;

    private Transform m_cameraOrbitX;
    private Transform m_cameraOrbitY;

    private float m_orbitXSpeed;
    private float m_orbitYSpeed;

    /// <summary>
    /// The absolute yaw and pitch in degrees. Position can set them directly.
    /// </summary>
    public float m_orbitXAbsolute;
    public float m_orbitYAbsolute;

    /// <summary>
    /// The current camera distance behind the pitch pivot, eased toward m_targetDistance.
    /// </summary>
    private float m_distance;
    private float m_targetDistance;
    /// <summary>
    /// The starting distance. It is the length of every ray and the distance used when nothing
    /// blocks the view.
    /// </summary>
    private float m_defaultDistance;

    private float m_RotationVelocity;

    private Vector3 m_targetPosition;

    #endregion

	// Use this for initialization
	void Start()
    {
        if (m_target == null)
            m_target = GameObject.FindWithTag("Mother");

        if (m_loadSpinTexture == null)
            Debug.Log("Please assign the spinning icon texture to the camera script");

        // Start requires the camera to have a parent with its own parent, each with a renderer,
        // and it hides both.
        m_cameraOrbitY = this.transform.parent;
        m_cameraOrbitX = m_cameraOrbitY.parent;

        m_cameraOrbitX.renderer.enabled = false;
        m_cameraOrbitY.renderer.enabled = false;

        // The camera starts at negative local Z, so negating it gives a positive distance. For
        // example, local Z -6 gives distance 6.
        m_distance = -this.transform.localPosition.z;
        m_targetDistance = m_distance;
        m_defaultDistance = m_distance;

        m_orbitXAbsolute = m_cameraOrbitX.transform.localEulerAngles.y;
        m_orbitYAbsolute = m_cameraOrbitY.transform.localEulerAngles.x;
        // Euler angles read 0 to 360, so an upward pitch of -10 reads 350; the pitch limits below
        // are signed.
        if (m_orbitYAbsolute > 180f)
            m_orbitYAbsolute -= 360f;

        // GetInt returns 0 when the key is absent, which means no inversion. Values outside 0 to 3
        // fall to the default, where both axes are inverted.
        m_CameraContolOption = PlayerPrefs.GetInt("Camera Option");

        switch (m_CameraContolOption)
        {
            case 0:
                {
                    m_invertX = false;
                    m_invertY = false;
                    break;
                }
            case 1:
                {
                    m_invertX = true;
                    m_invertY = false;
                    break;
                }
            case 2:
                {
                    m_invertX = false;
                    m_invertY = true;
                    break;
                }
            case 3:
                {
                    m_invertX = true;
                    m_invertY = true;
                    break;
                }
            default:
                {
                    m_invertX = true;
                    m_invertY = true;
                    break;
                }

        }
    }

	// Update is called once per frame
	void Update()
    {
        // Input adds to orbit speed rather than to the angle, so rotation carries on briefly and
        // is damped later.
        if (m_invertX)
            m_orbitXSpeed -= Input.GetAxis("Camera Horizontal") + Input.GetAxis("Controller RightJoystick Horiztonal");
        else
            m_orbitXSpeed += Input.GetAxis("Camera Horizontal") + Input.GetAxis("Controller RightJoystick Horiztonal");

        if (m_invertY)
            m_orbitYSpeed -= Input.GetAxis("Camera Vertical") + Input.GetAxis("Controller RightJoystick Vertical");
        else
            m_orbitYSpeed += Input.GetAxis("Camera Vertical") + Input.GetAxis("Controller RightJoystick Vertical");

        // The rig follows exponentially: each axis closes deltaTime times 5 of the remaining gap.
        // At 60 fps, that is about 8 percent per frame.
        m_targetPosition = m_target.transform.position + m_offset + m_focusOffset;
        Vector3 currentPos = m_cameraOrbitX.transform.position;
        currentPos.x += (m_targetPosition.x - currentPos.x) * Time.deltaTime * m_positionEaseSpeed;
        currentPos.y += (m_targetPosition.y - currentPos.y) * Time.deltaTime * m_positionEaseSpeed;
        currentPos.z += (m_targetPosition.z - currentPos.z) * Time.deltaTime * m_positionEaseSpeed;
        m_cameraOrbitX.transform.position = currentPos;

        // This runs only while the target moves forward. The yaw is compared with the target's
        // facing, and speed is nudged to steer the camera behind the target.
        if (m_doMoveBehind)
            if (Input.GetAxis("Vertical") > 0f || Input.GetAxis("Controller LeftJoystick Vertical") > 0f)
            {
                m_orbitXAbsolute += -m_orbitXSpeed * m_speedUp * Time.deltaTime;
                float yRotation = m_orbitXAbsolute - m_target.transform.rotation.eulerAngles.y;
                // The int cast truncates toward zero, so subRotation keeps the sign of yRotation.
                // For example, 400 gives 40, and -400 gives -40.
                int divider = (int) (yRotation / 360);
                float subRotation = yRotation - divider * 360;
                // Outside a 5 degree dead zone, speed is added in proportion to the offset. For
                // example, 45 degrees adds -(5-45)/200 = 0.2, and positive speed lowers the yaw
                // toward the target.
                if (subRotation < 90 && subRotation > 5)
                    m_orbitXSpeed += -((5 - subRotation)) / 200;

                if (subRotation > -90 && subRotation < -5)
                    m_orbitXSpeed += -((-5 - subRotation)) / 200;

                // Bands near 360 degrees treat a small offset the other way around. For example,
                // 340 adds -(355-340)/200 = -0.075, which raises the yaw toward 360.
                if (subRotation > 270 && subRotation < 355)
                    m_orbitXSpeed += -(355 - subRotation) / 200;

                if (subRotation < -270 && subRotation > -355)
                    m_orbitXSpeed += -((-355 - subRotation)) / 200;
            }

        // Obstacle handling runs only while this camera renders.
        if (this.camera.enabled)
        {
            // rangeUp and rangeDown turn about the camera's up axis, so they fan sideways and feed
            // yaw speed. rangeLeft and rangeRight turn about its right axis, so they fan
            // vertically and feed pitch speed. With range 10, the angles are 20 and 5 degrees.
            Vector3 rangeUp = Quaternion.AngleAxis(m_detectorRange * 2, this.transform.up) *
                this.transform.forward;
            Vector3 rangeDown = Quaternion.AngleAxis(-m_detectorRange * 2, this.transform.up) *
                this.transform.forward;
            Vector3 rangeLeft = Quaternion.AngleAxis(m_detectorRange / 2, this.transform.right) *
                    this.transform.forward;
            Vector3 rangeRight = Quaternion.AngleAxis(-m_detectorRange / 2, this.transform.right) *
                    this.transform.forward;

            // These rays are only a visual aid in the Scene view and match the lengths the casts
            // use.
            Debug.DrawRay(m_targetPosition, -this.transform.forward * m_defaultDistance, Color.white);
            Debug.DrawRay(m_targetPosition, -rangeUp * m_defaultDistance, new Color(1, 1, 0));
            Debug.DrawRay(m_targetPosition, -rangeDown * m_defaultDistance, Color.red);
            Debug.DrawRay(m_targetPosition, -rangeLeft * m_defaultDistance, Color.cyan);
            Debug.DrawRay(m_targetPosition, -rangeRight * m_defaultDistance, new Color(0, 0.5f, 0, 0.5f));

            bool doPushLeft = false;
            bool doPushRight = false;
            bool doPushUp = false;
            bool doPushDown = false;
            int i = 0;

            // The target distance resets to the default every frame. It shrinks only when the
            // checks below find an obstacle.
            m_targetDistance = m_defaultDistance;

            float detecteDistance = m_targetDistance;

            RaycastHit[] hits;
            // The centre ray runs from the focus point back along the view direction, out to full
            // distance.
            hits = Physics.RaycastAll(m_targetPosition, -this.transform.forward, m_defaultDistance);

            for (; i < hits.Length; i++)
            {
                if (hits[i].collider.tag != "MainCamera" && !hits[i].collider.isTrigger)
                {
                    s_Seethrough scriptHit = hits[i].collider.GetComponent<s_Seethrough>();

                    // Hits with s_Seethrough get PushAlpha and never shorten the distance. Other
                    // hits record a distance half a unit short. RaycastAll returns hits in no set
                    // order, so the nearest qualifying hit decides the distance.
                    if (scriptHit)
                        scriptHit.PushAlpha();
                    else if (hits[i].distance - 0.5f < detecteDistance)
                        detecteDistance = hits[i].distance - 0.5f;
                }
            }

            i = 0;
            // Side rays start at the pitch pivot. They count only hits without s_Seethrough that
            // are nearer than m_targetDistance.
            hits = Physics.RaycastAll(m_cameraOrbitY.transform.position, -rangeDown, m_defaultDistance);
            for (; i < hits.Length; i++)
            {
                if (hits[i].collider.tag != "MainCamera" && !hits[i].collider.isTrigger)
                {
                    s_Seethrough scriptHit = hits[i].collider.GetComponent<s_Seethrough>();

                    if (scriptHit == null)
                    {
                        if (hits[i].distance < m_targetDistance)
                        {
                            // Each qualifying hit changes orbit speed by 0.25 when pushing is on.
                            // Several hits on one ray give several nudges.
                            if (m_doPushing)
                                m_orbitXSpeed -= 0.25f;
                            doPushUp = true;
                        }
                    }
                }
            }

            i = 0;
            hits = Physics.RaycastAll(m_cameraOrbitY.transform.position, -rangeUp, m_defaultDistance);
            for (; i < hits.Length; i++)
            {
                if (hits[i].collider.tag != "MainCamera" && !hits[i].collider.isTrigger)
                {
                    s_Seethrough scriptHit = hits[i].collider.GetComponent<s_Seethrough>();

                    if (scriptHit == null)
                    {
                        if (hits[i].distance < m_targetDistance)
                        {
                            if (m_doPushing)
                                m_orbitXSpeed += 0.25f;
                            doPushDown = true;
                        }
                    }
                }
            }

            i = 0;
            hits = Physics.RaycastAll(m_cameraOrbitY.transform.position, -rangeLeft, m_defaultDistance);
            for (; i < hits.Length; i++)
            {
                if (hits[i].collider.tag != "MainCamera" && !hits[i].collider.isTrigger)
                {
                    s_Seethrough scriptHit = hits[i].collider.GetComponent<s_Seethrough>();

                    if (scriptHit == null)
                    {
                        if (hits[i].distance < m_targetDistance)
                        {
                            if (m_doPushing)
                                m_orbitYSpeed += 0.25f;
                            doPushRight = true;
                        }
                    }
                }
            }

            i = 0;
            hits = Physics.RaycastAll(m_cameraOrbitY.transform.position, -rangeRight, m_defaultDistance);
            for (; i < hits.Length; i++)
            {
                if (hits[i].collider.tag != "MainCamera" && !hits[i].collider.isTrigger)
                {
                    s_Seethrough scriptHit = hits[i].collider.GetComponent<s_Seethrough>();

                    if (scriptHit == null)
                    {
                        if (hits[i].distance < m_targetDistance)
                        {
                            if (m_doPushing)
                                m_orbitYSpeed -= 0.25f;
                            doPushLeft = true;
                        }
                    }
                }
            }
            // The centre ray's shorter distance is used only when at least one side ray also hit.
            // A wall seen only by the centre ray leaves the full distance.
            if (doPushLeft || doPushRight || doPushUp || doPushDown)
            {
                if (detecteDistance != m_targetDistance)
                {
                    m_targetDistance = detecteDistance;
                }
            }

            // The distance closes 1/m_distanceEase of the gap per frame. For example, easing from
            // 6 toward 3 with a divisor of 20 moves 0.15 on the first frame.
            m_distance += (m_targetDistance - m_distance) / m_distanceEase;
            this.transform.localPosition = new Vector3(0, 0, -m_distance);
        }

        // Soft pitch limits: beyond 70 or -45 degrees, speed is pushed back each frame, and the
        // angle is hard clamped at 80 and -50.
        if (m_orbitYAbsolute > 70f)
        {
            if (m_orbitYAbsolute > 80)
                m_orbitYAbsolute = 80;
            m_orbitYSpeed += 1f;
        }

        if (m_orbitYAbsolute < -45f)
        {
            if (m_orbitYAbsolute < -50)
                m_orbitYAbsolute = -50;
            m_orbitYSpeed -= 1f;
        }

        m_orbitXSpeed *= m_speedDown;
        m_orbitYSpeed *= m_speedDown;

        m_cameraOrbitY.transform.localEulerAngles = new Vector3(
            m_orbitYAbsolute, m_cameraOrbitY.transform.localEulerAngles.y,
            m_cameraOrbitY.transform.localEulerAngles.z);

        // The sign is negative, so positive speed lowers the angle. For example, speed 0.2 with
        // m_speedUp 15 at 60 fps turns about 0.05 degrees.
        m_orbitXAbsolute += -m_orbitXSpeed * m_speedUp * Time.deltaTime;
        m_orbitYAbsolute += -m_orbitYSpeed * m_speedUp * Time.deltaTime;
        // The focus point rises with pitch magnitude and is used in next frame's target position.
        // For example, 50 degrees lifts it by one unit.
        m_focusOffset.y = Mathf.Abs(m_orbitYAbsolute / 50f);
        m_cameraOrbitX.localRotation = Quaternion.Euler(0, m_orbitXAbsolute, 0);
        m_cameraOrbitY.localRotation = Quaternion.Euler(m_orbitYAbsolute, 0, 0);


        m_loadSpinAngle += Time.deltaTime * 300f;

        // For two seconds after a save, alpha pulses at 0.55 plus half a sine. After that it fades
        // by one unit per second and stays at zero.
        m_loadSpinTimer -= Time.deltaTime;
        if (m_loadSpinTimer < 0f)
        {
            m_loadSpinTimer = 0f;
            m_loadSpinColour.a -= Time.deltaTime;
            if (m_loadSpinColour.a < 0f)
                m_loadSpinColour.a = 0f;
        }
        else
        {
            m_loadSpinColour.a = 0.55f + Mathf.Sin(m_loadSpinTimer * 7f) / 2f;
        }

        // m_saveSpotObject must be assigned and carry s_SaveGame. A different m_saveName starts a
        // new pulse.
        if (m_saveSpotObject.GetComponent<s_SaveGame>().m_saveName != m_saveName)
        {
            m_saveName = m_saveSpotObject.GetComponent<s_SaveGame>().m_saveName;

            m_loadSpinTimer = 2f;
        }
    }

    void OnGUI()
    {
        Matrix4x4 prevMatrix = GUI.matrix;

        // The icon is a square one fifteenth of the screen width. For example, a screen 1500 wide
        // gives a 100 pixel icon whose top-left corner is 150 pixels in from the right and bottom
        // edges.
        float width = Screen.width / 15f;

        float preX = -width - width / 2f;

        // The rotation pivots on the icon's centre. Restoring GUI.matrix afterwards keeps other
        // GUI drawing unrotated.
        GUIUtility.RotateAroundPivot(m_loadSpinAngle, new Vector2(Screen.width + preX + width * 0.5f, Screen.height + preX + width * 0.5f));

        GUI.color = m_loadSpinColour;

        GUI.DrawTexture(new Rect(Screen.width + preX, Screen.height + preX, width, width), m_loadSpinTexture);
        GUI.color = Color.white;

        GUI.matrix = prevMatrix;
    }

    public void Activate()
    {
        this.camera.enabled = true;
    }

    /// <summary>
    /// This sets the angles directly and leaves speed untouched, so any momentum continues.
    /// </summary>
    public void Position(float xRotation, float yRotation)
    {
        m_orbitXAbsolute = xRotation;
        m_orbitYAbsolute = yRotation;
    }

    public void ReturnToPlayer()
    {
        this.camera.enabled = false;
        GameObject CamObj = GameObject.FindWithTag("MainCamera");
        // The object tagged MainCamera must carry s_Camera for the view to switch back.
        CamObj.GetComponent<s_Camera>().camera.enabled = true;
    }
}
