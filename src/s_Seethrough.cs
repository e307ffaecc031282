/*
 * Declares a component whose Start, Update and PushAlpha methods have empty bodies.
 */
using UnityEngine;


public class s_Seethrough : MonoBehaviour 
{
	
	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public void PushAlpha()
	{
	
	}
	
}
