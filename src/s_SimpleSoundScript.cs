/*
 * Activate plays this object's AudioSource. After m_Delay seconds, Update activates each target
 * s_SimpleSoundScript, which chains sounds one after another. While m_InitialDelay is set,
 * Activate does not play, and Update first counts m_InitialDelayTime.
 */
using UnityEngine;

public class s_SimpleSoundScript : MonoBehaviour
{
    public bool m_Activated;
    public float m_Delay;
    public float m_Timer;

    public bool m_InitialDelay;
    public float m_InitialDelayTime;
    public float m_InitialTimer;

    public bool m_TargetActivated;
    public GameObject[] m_Targets;

    private AudioSource m_Sound;

	// Use this for initialization
	void Start()
    {
        m_Sound = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update()
    {
        if (m_Activated)
        {
            // The initial delay must finish before the chain timer starts counting.
            if (m_InitialDelay)
            {
                if (m_InitialTimer >= m_InitialDelayTime)
                {
                    m_InitialDelay = false;
                }
                else
                {
                    m_InitialTimer += Time.deltaTime;
                }
            }

            else if (!m_TargetActivated && m_Targets != null)
            {
                if (m_Timer >= m_Delay)
                {
                    // Each target must carry an s_SimpleSoundScript. All targets are activated in
                    // the same frame, and m_TargetActivated prevents a second round.
                    foreach (GameObject i_Target in m_Targets)
                    {
                        i_Target.GetComponent<s_SimpleSoundScript>().Activate();
                        m_TargetActivated = true;
                    }
                }

                // With m_Delay 2, the targets fire on the first frame where the timer has already
                // reached 2 seconds.
                m_Timer += Time.deltaTime;
            }
        }
	}

    void Activate()
    {
        if (!m_InitialDelay)
        {
            m_Sound.Play();
        }

        m_Activated = true;
    }
}
