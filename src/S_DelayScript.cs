/*
 * Waits m_Delay seconds after receiving "Activate", then forwards "Activate" to m_ActivateTarget
 * once.
 */
using UnityEngine;

public class S_DelayScript : MonoBehaviour
{
    public bool m_Activated;
    public float m_Delay;
    public float m_Timer;
    public GameObject m_ActivateTarget;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_Activated)
        {
            if (m_Timer >= m_Delay)
            {
                // With m_Delay 2, the message goes out on the first frame after 2 s have built up.
                // Destroy(this) removes only this component, which stops it firing again.
                m_ActivateTarget.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
                Destroy(this);
            }
            else
            {
                m_Timer += Time.deltaTime;
            }
        }
    }

    void Activate()
    {
        m_Activated = true;
    }
}
