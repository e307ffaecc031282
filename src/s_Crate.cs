/*
 * Pushes a crate by adding a velocity change each frame from its child triggers named "Trigger
 * Left", "Trigger Right", "Trigger Front" and "Trigger Back", counting those whose s_VirtualEvent
 * is activated. It plays its audio while that push is non-zero. When the optional
 * m_physicsActivator event turns on, the crate switches once to free physics: the rigidbody
 * constraints are cleared, the "Lip" child is hidden and pushing stops.
 */
using UnityEngine;

public class s_Crate : MonoBehaviour
{
    /// <summary>
    /// May be null, in which case the crate never leaves push mode.
    /// </summary>
    public GameObject m_physicsActivator;

    /// <summary>
    /// Each active trigger adds m_pushSpeed * deltaTime as a velocity change; at 100 and a 0.02 s
    /// frame, that adds 2 to the velocity on that axis.
    /// </summary>
    public float m_pushSpeed = 100.0f;

    Vector3 m_force;

    bool m_physicsMode;

    bool m_SoundState = false;

    // Use this for initialization
    void Start()
    {
        m_force = new Vector3(0, 0, 0);
    }

    Vector3 m_PreviousPosition;

    // Update is called once per frame
    void Update()
    {
        if (m_physicsActivator != null && m_physicsActivator.GetComponent<s_VirtualEvent>().m_Activated && !m_physicsMode)
        {
            SwitchToPhysics();
        }

        if (!m_physicsMode)
        {
            bool l_Value = false;
            // The push is rebuilt from zero each frame, so only triggers that are active now take
            // part.
            m_force = new Vector3(0, 0, 0);
            // Check conditions on trigger objects
            foreach (Transform child in transform)
            {
                l_Value = false;

                if (child.GetComponent<s_VirtualEvent>() != null)
                {
                    l_Value = child.GetComponent<s_VirtualEvent>().m_Activated;
                }

                if (child.name == "Trigger Left")
                {
                    if (l_Value)
                    {
                        // Left pushes toward +x and Right toward -x, Front toward -z and Back
                        // toward +z; opposite triggers that are active together cancel out.
                        m_force.x += m_pushSpeed * Time.deltaTime;
                    }
                }
                if (child.name == "Trigger Right")
                {
                    if (l_Value)
                    {
                        m_force.x -= m_pushSpeed * Time.deltaTime;
                    }
                }
                if (child.name == "Trigger Front")
                {
                    if (l_Value)
                    {
                        m_force.z -= m_pushSpeed * Time.deltaTime;
                    }
                }
                if (child.name == "Trigger Back")
                {
                    if (l_Value)
                    {
                        m_force.z += m_pushSpeed * Time.deltaTime;
                    }
                }
            }

            // The push is applied even when it is zero, so the rigidbody keeps the velocity it
            // already has.
            rigidbody.AddForce(m_force, ForceMode.VelocityChange);

            // m_SoundState keeps Play and Pause from being called every frame; a paused clip
            // resumes where it left off on the next push.
            if (m_force != Vector3.zero)
            {
                if (!m_SoundState)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                    m_SoundState = true;
                }
            }
            else if (m_SoundState)
            {
                gameObject.GetComponent<AudioSource>().Pause();
                m_SoundState = false;
            }
        }
        else
        {
            // In physics mode the audio is paused every frame, and m_SoundState is left unchanged.
            gameObject.GetComponent<AudioSource>().Pause();
        }
    }

    void SwitchToPhysics()
    {
        m_physicsMode = true;

        // With no constraints the rigidbody can move and rotate on every axis.
        transform.rigidbody.constraints = RigidbodyConstraints.None;

        foreach (Transform child in transform)
        {
            if (child.name == "Lip")
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    void Sound()
    {
    }
}
