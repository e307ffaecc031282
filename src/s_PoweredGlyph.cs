/*
 * Each ActivateInteractable message keeps the glyph lit for m_PowerDownDelay seconds. While
 * active, its light fades up toward the maximum; afterwards it fades back to its starting
 * intensity. GetState replies to a sender with whether the glyph is still active.
 */
using UnityEngine;

public class s_PoweredGlyph : MonoBehaviour
{
    public bool m_Activated;
    public float m_Timer;
    public float m_PowerDownDelay;

    public Light m_Light;
    public float m_MinLightIntesity;
    public float m_MaxLightIntesity;

	// Use this for initialization
	void Start()
    {
        // The starting intensity becomes the floor to fade back to, overwriting any value set in
        // the editor.
        m_MinLightIntesity = m_Light.intensity;
    }
	
	// Update is called once per frame
	void Update()
    {
	    if(m_Timer <= m_PowerDownDelay)
        {
            m_Timer += Time.deltaTime;
        }

        else
        {
            m_Activated = false;
        }

        if (m_Activated)
        {
            if (m_Light.intensity < m_MaxLightIntesity)
            {
                // Intensity changes by one unit per second and can pass either limit by up to one
                // frame's step.
                m_Light.intensity += Time.deltaTime;
            }
        }

        else
        {
            if (m_Light.intensity > m_MinLightIntesity)
            {
                m_Light.intensity -= Time.deltaTime;
            }
        }
	}

    private void ActivateInteractable()
    {
        m_Activated = true;
        m_Timer = 0;
    }

    private bool LogicCheck()
    {
        return m_Activated;
    }

    private void GetState(GameObject a_ReturnSender)
    {
        a_ReturnSender.SendMessage("ChangeActivateState", LogicCheck(), SendMessageOptions.DontRequireReceiver);
    }
}
