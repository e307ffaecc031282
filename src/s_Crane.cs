/*
 * Drives a crane animator from its s_VirtualEvent activation state. Activate sets the animator's
 * "Activated" flag and plays the sound once. LoadActivated jumps to the animation's end without
 * any sound.
 */
using UnityEngine;

public class s_Crane : s_VirtualEvent
{
    Animator m_CraneAnimator;

    // Use this for initialization
    void Start()
    {
        m_CraneAnimator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Sets the flag again every frame while m_Activated is true, including when the flag was
        // set from elsewhere.
        if (m_Activated)
        {
            m_CraneAnimator.SetBool("Activated", true);
        }
    }

    void Activate()
    {
        base.Activate();
        m_Activated = true;
        m_CraneAnimator.SetBool("Activated", true);
        if (!m_SoundPlayed)
        {
            gameObject.GetComponent<AudioSource>().Play();
            // m_SoundPlayed stops later Activate calls from replaying the sound.
            m_SoundPlayed = true;
        }
    }

    public bool m_SoundPlayed = false;

    public void LoadActivated()
    {
        m_loadedActivated = true;
        m_Activated = true;
        m_CraneAnimator.SetBool("Activated", true);

        m_CraneAnimator.ForceStateNormalizedTime(1.0f);
        m_CraneAnimator.StopPlayback();
    }
}
