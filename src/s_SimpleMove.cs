/*
 * Moves the object across the X-Z plane from the Horizontal and Vertical input axes.
 */
using UnityEngine;

public class s_SimpleMove : MonoBehaviour 
{

	public float m_speed = 10.0f;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaling by Time.deltaTime makes m_speed a rate in units per second at full axis.
		transform.position += new Vector3(Input.GetAxis("Horizontal") * m_speed * Time.deltaTime, 
		                                  0.0f, 
		                                  Input.GetAxis("Vertical") * m_speed * Time.deltaTime);
	}
}
