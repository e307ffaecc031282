/*
 * Plays a scripted camera shot as a string-keyed state machine. Deactivated waits for the
 * activator's event, Delay waits m_activateDelay, Active eases a child camera from m_lerpStart to
 * the destination, LerpToPlayer eases it back toward the main camera, and Finished leaves the shot
 * off. ChangeState resets m_timer, so each state times itself from zero. While the shot runs, the
 * mother is held by a timer lock and the main camera and its listener are switched off.
 * ReturnToPlayer undoes both, whether reached at the end or by the player skipping.
 */
using UnityEngine;

public class s_CinematicCamera : MonoBehaviour {
	public float m_lerpTime;
	float m_timer;
	float m_delayTimer;
	float m_lerpProgress;

	public GameObject m_activator;

	public float m_returnLerpTime = 3.0f;
	public float m_endWait = 0.25f;
	
	public Transform m_lerpDestination;
	public Transform m_lerpStart;
	GameObject m_cameraObject;

	public float m_activateDelay;

	public string m_state;

	public bool m_repositionAfter;
	public float repositionX;
	public float repositionY;
	
	GameObject m_mainCamera;

	// Use this for initialization
	void Start () {
		// Children named "Lerp Destination" and "Camera" are found by name; m_lerpStart must
		// already be assigned, since the camera is placed on it here.
		foreach (Transform child in transform)
		{
			if (child.gameObject.name == "Lerp Destination")
			{
				m_lerpDestination = child;
			}

			if (child.gameObject.name == "Camera")
			{
				m_cameraObject = child.gameObject;
				m_cameraObject.camera.enabled = false;
				m_cameraObject.transform.position = m_lerpStart.transform.position;
				m_cameraObject.transform.rotation = m_lerpStart.transform.rotation;
			}
		}

		m_mainCamera = GameObject.FindWithTag("MainCamera");
		m_lerpProgress = 0;
		ChangeState("Deactivated");
	}

	// Update is called once per frame
	void Update () {
		m_timer += Time.deltaTime;

		Vector3 l_swipe = Vector3.zero;

		switch (m_state)
		{
		case "Deactivated":
			// Events already marked as loaded-activated do not start the shot.
			if(m_activator.GetComponent<s_VirtualEvent>()!=null && m_activator.GetComponent<s_VirtualEvent>().m_Activated && !m_activator.GetComponent<s_VirtualEvent>().m_loadedActivated)
			{
				Activate();
			}
			break;

		case "Delay":
		
			if(m_timer>m_activateDelay)
			{
				ActivateAfterDelay();
			}
			
			// ActivateAfterDelay enables the camera in the same frame, so the move to Active
			// happens as soon as the delay passes.
			if(m_cameraObject.camera.enabled)
			{
				ChangeState("Active");	
			}
			
			break;
			
		case "Active":
			
			float l_rawProgress = m_timer / m_lerpTime;
			
			if(l_rawProgress > 1)
			{
				l_rawProgress = 1;
			}
			
			// Smoothstep easing: a raw progress of 0.25 gives 0.25*0.25*(3-0.5) = 0.156, while 0.5
			// stays 0.5, so the move starts and ends slowly.
			m_lerpProgress = l_rawProgress * l_rawProgress * (3f - 2f * l_rawProgress);
			
			m_cameraObject.transform.rotation = Quaternion.Lerp(m_lerpStart.rotation, m_lerpDestination.rotation, m_lerpProgress);
			m_cameraObject.transform.position = Vector3.Lerp(m_lerpStart.position, m_lerpDestination.position, m_lerpProgress);

			//stopping the cameras on that part of the level
			if (m_timer>2.0f)
			{
				l_swipe = new Vector3(0, 0, Input.GetAxis("Vertical")) + new Vector3(0, 0, Input.GetAxis("Controller LeftJoystick Vertical"));
				l_swipe = l_swipe + new Vector3(Input.GetAxis("Horizontal"), 0, 0) + new Vector3(Input.GetAxis("Controller LeftJoystick Horizontal"), 0, 0);

				if (l_swipe.x!=0.0f || l_swipe.z!=0.0f)
				{
					ReturnToPlayer();
				}
			}
			
			if(m_timer>m_lerpTime+m_endWait)
			{
				if (m_repositionAfter)
				{
					m_mainCamera.GetComponent<s_Camera>().Position(repositionX, repositionY);
				}
				ChangeState("LerpToPlayer");
			}
			
			break;
			
		case "LerpToPlayer":
			
			float l_rawProgressBack = m_timer / m_returnLerpTime;

			if (l_rawProgressBack > 1)
			{
				l_rawProgressBack = 1;
			}
			
			m_lerpProgress = l_rawProgressBack * l_rawProgressBack * (3f - 2f * l_rawProgressBack);
			
			// Eases toward the main camera's current pose, which the reposition above may have
			// just changed.
			m_cameraObject.transform.rotation = Quaternion.Lerp(m_lerpDestination.rotation, m_mainCamera.transform.rotation, m_lerpProgress);
			m_cameraObject.transform.position = Vector3.Lerp(m_lerpDestination.position, m_mainCamera.transform.position, m_lerpProgress);
			
			if(m_timer>m_returnLerpTime + 0.1f)
			{
				ReturnToPlayer();
			}
			
			break;

		case "Finished":

			m_cameraObject.camera.GetComponent<AudioListener>().enabled = false;

			break;
		}
	}

	public void Activate()
	{
		ChangeState("Delay");
		GameObject.FindWithTag("Mother").GetComponent<s_Player>().SetTimerLock(m_lerpTime, m_activateDelay);
	}

	public void ReturnToPlayer()
	{
		m_timer = 0.0f;
		ChangeState("Finished");

		m_cameraObject.camera.enabled = false;
		m_cameraObject.transform.position = m_lerpStart.position;
		m_cameraObject.transform.rotation = m_lerpStart.rotation;
		m_mainCamera.GetComponent<s_Camera>().camera.enabled = true;
		m_mainCamera.GetComponent<s_Camera>().camera.GetComponent<AudioListener>().enabled = true;
		GameObject.FindWithTag("Mother").GetComponent<s_Player>().CancelTimerLock();
	}

	public void ActivateAfterDelay()
	{
		m_cameraObject.camera.enabled = true;
		m_cameraObject.camera.GetComponent<AudioListener>().enabled = true;
		m_mainCamera.GetComponent<s_Camera>().camera.enabled = false;
		m_mainCamera.GetComponent<s_Camera>().camera.GetComponent<AudioListener>().enabled = false;
	}

	public void ChangeState(string a_state)
	{
		m_timer = 0.0f;
		m_state = a_state;
	}

	public void LoadActivated()
	{
		// Jumps straight to Finished without running the shot, leaving the cinematic camera and
		// its listener off.
		m_timer = 20.0f;
		m_state = "Finished";
		
		m_cameraObject.camera.enabled = false;
		m_cameraObject.camera.GetComponent<AudioListener>().enabled = false;
	}
}
