/*
 * Holds angle settings for a camera zone. Its entry handler and Update are empty, so entering the
 * zone has no effect.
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
    }
}
