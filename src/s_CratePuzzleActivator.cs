/*
 * Declares a component whose Update does nothing.
 */
using UnityEngine;

public class s_CratePuzzleActivator
    : MonoBehaviour 
{
	// Update is called once per frame
    void Update()
    {
	}
}
