/*
 * Shows a door's state through its material. Each "Activate" message toggles m_Activated, Update
 * applies the matching material, and GetState sends the current flag back to the object that asked
 * as "ChangeActivateState".
 */
using UnityEngine;

public class s_Door : MonoBehaviour {
    public bool m_Activated;

    public Material m_DefaultMaterial;
    public Material m_ActivatedMaterial;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (m_Activated)
        {
            renderer.material = m_ActivatedMaterial;
        }
        else
        {
            renderer.material = m_DefaultMaterial;
        }
	}

    void Activate()
    {
        // Because this toggles, two Activate messages in a row restore the original state.
        m_Activated = !m_Activated;
    }

    void GetState(GameObject a_ReturnSender)
    {
        a_ReturnSender.SendMessage("ChangeActivateState", m_Activated, SendMessageOptions.DontRequireReceiver);
    }
}
