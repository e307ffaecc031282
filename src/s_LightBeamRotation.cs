/*
 * Spins its object around its local up axis at m_Speed degrees per second.
 */
using UnityEngine;

public class s_LightBeamRotation : MonoBehaviour {

	public float m_Speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Rotate arm containg lights and particles
	void Update () {

		gameObject.transform.Rotate(Vector3.up * Time.deltaTime * m_Speed);
	}
}
