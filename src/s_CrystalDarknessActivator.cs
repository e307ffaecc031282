/*
 * Watches a list of crystals. On the first frame that every s_CrystalEvent flag is set, it defeats
 * the darkness creature on the same object: an s_DarknessSnatcher is stunned at the last crystal's
 * position and deactivated, and an s_DarknessSnake is activated. m_on holds the number of lit
 * crystals from the latest check, and m_activationComplete stops any further checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_CrystalDarknessActivator : MonoBehaviour {

    public List<GameObject> m_activators;
    public int m_on;
    public int m_total;

    public bool m_activationComplete = false;

	// Use this for initialization
	void Start () {
        m_total = m_activators.Count;

        m_activationComplete = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!m_activationComplete)
        {
            // An empty list never counts as complete.
            if (m_activators.Count > 0)
            {
                bool complete = true;
                // The count restarts from zero each frame; with 2 of 3 crystals lit, m_on is 2 and
                // nothing happens.
                m_on = 0;
                foreach(GameObject l_ActivatorObject in m_activators)
                {
                    if (l_ActivatorObject.GetComponent<s_CrystalEvent>().m_Activated)
                    {
                        m_on++;
                    }
                    else
                    {
                        complete = false;
                    }
                }

                if (complete)
                {
                    /*--------------
                      SUCCESS
                     --------------*/
                    if (gameObject.GetComponent<s_DarknessSnatcher>() != null)
                    {
                        // The stun position comes from the last entry in the list, not from the
                        // crystal that was lit last.
                        gameObject.GetComponent<s_DarknessSnatcher>().Stun(m_activators[m_activators.Count - 1].transform.position);
                        gameObject.GetComponent<s_DarknessSnatcher>().Deactivate();
                    }
                    if (gameObject.GetComponent<s_DarknessSnake>() != null)
                    {
                        gameObject.GetComponent<s_DarknessSnake>().Activate();
                    }

                    m_activationComplete = true;
                }
            }
        }
    }
}
