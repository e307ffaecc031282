/*
 * Holds an m_Activated flag for other scripts to read; its OnActivation handler does nothing.
 */
using UnityEngine;

public class s_Button : MonoBehaviour {
    public bool m_Activated;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnActivation(bool a_Activated)
    {

    }
}
