/*
 * Each frame, every piece of the plate is tinted from its state: the locked material first,
 * otherwise the activated or default material. An ActivateInteractable message presses the plate
 * only once until it is reset. The press forwards Activate, with m_Deactivation as its argument,
 * to the current event handler. Other messages lock the plate (Deactivate), unlock it, swap the
 * handler, or mark it completed, after which it never presses again.
 */
using UnityEngine;

public class s_PressurePlate : MonoBehaviour
{
    public bool m_Activated;
    public bool m_Deactivation;
    public bool m_Locked;
    public bool m_Completed;

    public GameObject[] m_PressurePlateMesh;
    public GameObject m_EventHandler;

    public Material m_DefaultMaterial;
    public Material m_ActivatedMaterial;
    public Material m_LockedMaterial;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
        // Locked takes precedence, so a plate that is both locked and activated shows the locked
        // material.
        if (m_Locked)
        {
            foreach (GameObject i_Piece in m_PressurePlateMesh)
            {
                i_Piece.renderer.material = m_LockedMaterial;
            }
        }

        else
        {
            if (m_Activated)
            {
                foreach (GameObject i_Piece in m_PressurePlateMesh)
                {
                    i_Piece.renderer.material = m_ActivatedMaterial;
                }
            }

            else
            {
                foreach (GameObject i_Piece in m_PressurePlateMesh)
                {
                    i_Piece.renderer.material = m_DefaultMaterial;
                }
            }
        }
	}

    private void ActivateInteractable()
    {
        if (m_Completed == false)
        {
            if (m_Locked == false)
            {
                if (m_Activated == false)
                {
                    m_Activated = true;
                    // This uses the default SendMessage options, so Unity logs an error if nothing
                    // on the handler has an Activate method.
                    m_EventHandler.SendMessage("Activate", m_Deactivation);
                }
            }
        }
    }

    private bool LogicCheck()
    {
        return m_Activated;
    }

    private void GetState(GameObject a_ReturnSender)
    {
        a_ReturnSender.SendMessage("ChangeActivateState", LogicCheck(), SendMessageOptions.DontRequireReceiver);
    }

    private void Deactivate()
    {
        // This returns the plate to unpressed but locked. Unlock must be sent before it can be
        // pressed again.
        m_Activated = false;
        m_Locked = true;
    }

    private void Unlock()
    {
        m_Locked = false;
    }

    private void ChangeEventHandler(GameObject a_EventHandler)
    {
        m_EventHandler = a_EventHandler;
    }

    private void Completed()
    {
        m_Completed = true;
    }
}
