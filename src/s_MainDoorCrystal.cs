/*
 * Once an Activate message arrives, the crystal's first material brightens over m_Delay seconds.
 * Then it sends Activate to m_ActivateTarget and removes this component, so it fires only once.
 */
using UnityEngine;

public class s_MainDoorCrystal : MonoBehaviour
{
    public float m_Delay;
    public float m_Timer;

    public bool m_Activated;
    public Material m_CrystalMaterial;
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
                m_ActivateTarget.SendMessage("Activate", SendMessageOptions.DontRequireReceiver);
                Destroy(this);
            }
            else 
            {
                m_Timer += Time.deltaTime;
                // _EmissionRange grows by a tenth of the elapsed time. For example, it reaches 0.5
                // after 5 seconds.
                renderer.materials[0].SetFloat("_EmissionRange", m_Timer * 0.1f);
            }
        }
    }

    void Activate()
    {
        m_Activated = true;
    }
}
