/*
 * Scrolls every credit text object upward in world space at m_Speed units per second; a negative
 * speed scrolls it down.
 */
using UnityEngine;

//handles text rolling up in the credit seqeunce
public class s_CreditText : MonoBehaviour {
	public GameObject[] m_TextObjects;
	public float m_Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//scrolling text by updating individual text objects
		foreach(GameObject text in m_TextObjects)
		{
			Vector3 currentPos = text.transform.position;
			currentPos.y += m_Speed*Time.deltaTime;
			text.transform.position = currentPos;
		}
	}
}
