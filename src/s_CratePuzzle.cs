/*
 * Runs a puzzle animation when another object's s_VirtualEvent reports activation. It sets the
 * animator's "Activated" flag and plays its audio about one second later. LoadActivated jumps to
 * the animation's end with no sound.
 */
using UnityEngine;

public class s_CratePuzzle : s_VirtualEvent
{
    public GameObject m_activator;

    Animator m_animator;

    bool m_AnimationPlaying = false;
    float m_SoundTimer = 0.0f;
    float m_SoundLength = 1.0f;

    // Use this for initialization
    void Start ()
    {
        m_animator = gameObject.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // If m_activator has no s_VirtualEvent component, this logs a message every frame.
        if (m_activator.GetComponent<s_VirtualEvent>() != null)
        {
            if (m_activator.GetComponent<s_VirtualEvent>().m_Activated && !m_Activated)
            {
                Activate();
            }
        }
        else
        {
            Debug.Log("Puzzle 5 activator is Null!");
        }

        if (m_AnimationPlaying)
        {
            // The timer counts up from 0, and the audio plays on the first frame it reaches
            // m_SoundLength (1 s); clearing m_AnimationPlaying stops it from playing again.
            if (m_SoundTimer >= m_SoundLength)
            {
                m_AnimationPlaying = false;
                gameObject.GetComponent<AudioSource>().Play();
            }
            m_SoundTimer += Time.deltaTime;
        }
	}

    public void Activate()
    {
        base.Activate();
        m_animator.SetBool("Activated", true);

        m_AnimationPlaying = true;
    }

    public void LoadActivated()
    {
        m_loadedActivated = true;
        m_Activated = true;
        m_animator.SetBool("Activated", true);

        m_animator.ForceStateNormalizedTime(1.0f);
        m_animator.StopPlayback();
    }
}
