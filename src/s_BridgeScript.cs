/*
 * Raises a bridge. After "Activate" it waits about two seconds, then, once, sets the animator's
 * "On" flag and enables the main collider. LoadActivated jumps straight to the finished state.
 */
using UnityEngine;

public class s_BridgeScript : MonoBehaviour
{
    // Use this for initialization
    Animator m_BridgeAnimator;
    public bool m_Activated;
    public GameObject m_MainCollider;
    private bool m_DelayComplete;
    private float m_Timer;
    private float m_Delay = 2f;

    void Start()
    {
        m_BridgeAnimator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Activated)
        {
            // Because the test is <=, the switch happens on the first frame after m_Timer passes 2
            // s.
            if (m_Timer <= m_Delay)
            {
                m_Timer += Time.deltaTime;
            }
            else if (!m_DelayComplete)
            {
                m_DelayComplete = true;
                m_BridgeAnimator.SetBool("On", true);
                m_MainCollider.SetActive(true);
            }
        }
    }

    void Activate()
    {
        m_Activated = true;
    }

    public void LoadActivated()
    {
        m_Activated = true;
        // A timer past the delay and m_DelayComplete set to true keep Update from repeating the
        // switch. Forcing normalized time 1 shows the animation's last pose. This method uses the
        // animator cached in Start.
        m_Timer = 10.0f;
        m_DelayComplete = true;
        m_BridgeAnimator.SetBool("On", true);
        m_MainCollider.SetActive(true);

        m_BridgeAnimator.ForceStateNormalizedTime(1.0f);
        m_BridgeAnimator.StopPlayback();
    }
}
