/*
 * Swings two doors toward their destination rotations once the inherited m_Activated is set, and
 * Activate also plays this object's AudioSource. LoadActivated snaps both doors open and sets the
 * activated flags without sound.
 */
using UnityEngine;

public class s_FrontGateScript : s_VirtualEvent
{
	public GameObject m_LeftDoor;
	public GameObject m_LeftDoorDestination;
	public GameObject m_RightDoor;
	public GameObject m_RightDoorDestination;
	float m_RotationLerp;
	public float m_Speed;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_Activated)
		{
			// The factor grows by m_Speed per second, so with m_Speed at 0.5 the doors finish
			// rotating after about two seconds.
			if(m_RotationLerp < 1)
			{
				m_LeftDoor.transform.rotation = Quaternion.Lerp(m_LeftDoor.transform.rotation,m_LeftDoorDestination.transform.rotation,m_RotationLerp);
				m_RightDoor.transform.rotation = Quaternion.Lerp(m_RightDoor.transform.rotation,m_RightDoorDestination.transform.rotation,m_RotationLerp);
				m_RotationLerp += Time.deltaTime * m_Speed;
			}
		}

		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
		}
	}

	void Activate()
	{
		base.Activate();
		gameObject.GetComponent<AudioSource>().Play();
	}

	public void LoadActivated()
	{
		m_loadedActivated = true;
		m_Activated = true;
		m_LeftDoor.transform.rotation = m_LeftDoorDestination.transform.rotation;
		m_RightDoor.transform.rotation = m_RightDoorDestination.transform.rotation;
	}
}
