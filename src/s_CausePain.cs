/*
 * While a collider whose tag is listed in m_tags stays in the trigger, Hurt is called on
 * s_DarknessScreenPain of "Darkness Effect" once per matching list entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_CausePain : MonoBehaviour
{
    public List<string> m_tags = new List<string>();
	void Start ()
    {

	}

    void OnTriggerStay(Collider other)
    {
        foreach (string tag in m_tags)
        {
            if (tag == other.gameObject.tag)
            {
                GameObject.Find("Darkness Effect").GetComponent<s_DarknessScreenPain>().Hurt();
            }
        }
    }
}
