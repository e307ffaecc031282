/*
 * Holds angle settings for a camera zone. When the mother enters, the main camera's orbit and/or
 * vertical angle is set to the zone's angles.
 */
using UnityEngine;

public class s_CameraTrigger : MonoBehaviour
{
    public bool m_changeVertical;
    public bool m_changeOrbit;
    public float m_verticalAngle;
    public float m_orbitAngle;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Mother")
            return;
        s_Camera l_camera = GameObject.FindWithTag("MainCamera").GetComponent<s_Camera>();
        l_camera.Position(m_changeOrbit ? m_orbitAngle : l_camera.m_orbitXAbsolute,
                          m_changeVertical ? m_verticalAngle : l_camera.m_orbitYAbsolute);
    }
}
