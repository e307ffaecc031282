/*
 * A component whose Start and Update are empty, so it does nothing each frame.
 */
using UnityEngine;

public class m_DarknessSnatcher : MonoBehaviour
{

	// Use this for initialization
	void Start()
    {
        
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}
}
