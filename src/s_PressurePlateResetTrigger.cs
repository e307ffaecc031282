/*
 * Any collider entering this trigger sends ResetAllPressurePlates to the linked event handler.
 */
using UnityEngine;

public class s_PressurePlateResetTrigger : MonoBehaviour
{
    public GameObject m_EventHandler;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    void OnTriggerEnter(Collider a_Collider)
    {
        m_EventHandler.SendMessage("ResetAllPressurePlates");
    }
}
