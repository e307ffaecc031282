/*
 * A base component whose virtual Activate and Deactivate set or clear m_Activated, so linked event
 * scripts can share one interface.
 */
using UnityEngine;

public class s_VirtualEvent : MonoBehaviour
{
    public bool m_Activated;
    
    //LOAD VARIABLES
    public bool m_loadedActivated;

    //Only overide these functions
    public virtual void Activate()
    {
        m_Activated = true;
    }

    public virtual void Deactivate()
    {
        m_Activated = false;
    }
}
