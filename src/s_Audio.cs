/*
 * A component with empty Start and Update, adding no behaviour.
 */
using UnityEngine;

public class s_Audio : MonoBehaviour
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
