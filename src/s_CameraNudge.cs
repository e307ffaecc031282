/*
 * Flags whether a collider is inside this trigger. Any exit clears the flag.
 */
using UnityEngine;

public class s_CameraNudge : MonoBehaviour
{
    public bool m_touching;

    void OnTriggerEnter(Collider other)
    {
        m_touching = true;
    }

    void OnTriggerExit(Collider other)
    {
        m_touching = false;
    }
}
