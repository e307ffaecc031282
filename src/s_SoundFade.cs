/*
 * Declares a component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class s_SoundFade : MonoBehaviour 
{
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
