/*
 * Runs the title screen's start prompt. While a checked particle emitter still emits, input is
 * ignored. Once it stops, the first start press plays a sound, hides the pulsing prompt and
 * activates the snake handler. A second press takes the fast path: it turns off the snake-head
 * colliders and sends "Activate" to each menu trigger. Every frame the prompt's alpha bounces
 * between two limits until the first press, and the start object is re-placed at a fixed fraction
 * of the camera's view.
 */
using UnityEngine;

public class s_MenuIntroInputTrigger : MonoBehaviour {

    /// <summary>
    /// Stays true until UnlockCheck sees m_CheckTarget stop emitting, and nothing in this class
    /// sets it back to true.
    /// </summary>
    public bool m_Locked = true;
    public bool m_Activated;
    public bool m_FastIntroActivated;
    public GameObject m_ActivateTarget;
    public GameObject m_CheckTarget;
    public GameObject m_StartObject;
    public GameObject m_StartText;
    /// <summary>
    /// Fractions of the camera's pixel width and height; for example (0.5, 0.2) on a 1920x1080 view
    /// gives the screen point (960, 216).
    /// </summary>
    public Vector2 m_StartRatio;
    private Vector3 m_StartScreenPosition;
    private Vector3 m_StartWorldPosition;
    public GameObject m_CameraObject;
    public GameObject[] m_SnakeObjects;
    public GameObject[] m_MenuTriggers;

    /// <summary>
    /// Limits of the prompt's pulse; m_FadeState true means the alpha is rising toward m_MaxAlpha.
    /// </summary>
    private float m_MinAlpha = 0.05f;
    private float m_MaxAlpha = 0.5f;
    public float m_FadeSpeed;
    private bool m_FadeState;

    public AudioSource m_StartSound;

    // Use this for initialization
    void Start()
    {
        // The prompt starts at the top of its pulse, and m_FadeState starts false, so the first
        // frames fade it down.
        Color l_Color = m_StartText.renderer.material.color;
        l_Color.a = m_MaxAlpha;
        m_StartText.renderer.material.color = l_Color;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_Locked)
        {
            if (Input.GetButtonDown("Controller A Button") ||
                Input.GetButtonDown("Controller Start Button") ||
                Input.GetKeyDown(KeyCode.Return) ||
                Input.GetKeyDown(KeyCode.N))
            {
                // The first press starts the intro; a later press takes the fast path once, and
                // presses after that do nothing.
                if (!m_Activated)
                {
                    m_StartSound.Play();
                    m_Activated = true;
                    m_ActivateTarget.GetComponent<s_WanderingSnakeHandler>().Activate();
                    Color l_Color = m_StartText.renderer.material.color;
                    l_Color.a = 0f;
                    m_StartText.renderer.material.color = l_Color;
                }
                else if (!m_FastIntroActivated)
                {
                    m_FastIntroActivated = true;
                    foreach (GameObject l_Object in m_SnakeObjects)
                    {
                        // Each snake's child named "Snake Head" has its collider switched off, so
                        // it stops taking part in collisions during the fast intro.
                        if (l_Object.transform.FindChild("Snake Head").collider != null)
                        {
                            l_Object.transform.FindChild("Snake Head").gameObject.collider.enabled = false;
                        }
                    }
                    foreach (GameObject l_Object in m_MenuTriggers)
                    {
                        // DontRequireReceiver lets a trigger with no Activate method ignore the
                        // message instead of raising an error.
                        l_Object.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
        else
        {
            // Input is only read while unlocked, so a press on the frame that unlocks is still
            // ignored.
            UnlockCheck();
        }

        if (!m_Activated)
        {
            if (m_FadeState)
            {
                Color l_Color = m_StartText.renderer.material.color;
                // With m_FadeSpeed 0.5 the alpha moves 0.5 per second, so one 0.05 to 0.5 swing
                // takes about 0.9 s; alpha can overshoot a limit slightly before the direction
                // flips.
                l_Color.a += Time.deltaTime * m_FadeSpeed;
                m_StartText.renderer.material.color = l_Color;

                if (l_Color.a >= m_MaxAlpha)
                {
                    m_FadeState = false;
                }
            }
            else
            {
                Color l_Color = m_StartText.renderer.material.color;
                l_Color.a -= Time.deltaTime * m_FadeSpeed;
                m_StartText.renderer.material.color = l_Color;

                if (l_Color.a <= m_MinAlpha)
                {
                    m_FadeState = true;
                }
            }
        }
        else
        {
            // After the first press the alpha is forced to 0 every frame.
            Color l_Color = m_StartText.renderer.material.color;
            l_Color.a = 0f;
            m_StartText.renderer.material.color = l_Color;
        }
        UpdateStartObjectLocation();
    }

    void UnlockCheck()
    {
        if (!m_CheckTarget.transform.particleSystem.enableEmission)
        {
            m_Locked = false;
        }
    }

    void UpdateStartObjectLocation()
    {
        float l_ScreenHeight = m_CameraObject.camera.pixelHeight;
        float l_ScreenWidth = m_CameraObject.camera.pixelWidth;
        // A z of 5 places the point 5 units in front of the camera when ScreenToWorldPoint
        // converts it.
        m_StartScreenPosition = new Vector3(l_ScreenWidth * m_StartRatio.x, l_ScreenHeight * m_StartRatio.y, 5);
        m_StartWorldPosition = m_CameraObject.camera.ScreenToWorldPoint(m_StartScreenPosition);

        m_StartObject.transform.position = m_StartWorldPosition;
    }
}
