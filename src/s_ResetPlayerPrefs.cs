/*
 * Has empty Start and Update methods, so attaching it has no effect.
 */
using UnityEngine;

public class s_ResetPlayerPrefs : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
