/*
 * Drives one puzzle trigger. Trigger enter and exit by a collider whose tag matches m_EventType
 * set m_PermissionGranted, and Update dispatches on m_EventType and then m_InteractionType to a
 * handler. A handler either sets m_Activated directly or, for interactable objects, sends
 * ActivateInteractable to m_CheckTarget and polls it with GetState; the ChangeActivateState reply
 * then sets m_Activated. ActivateTargets sends Activate to the targets only when m_Activated has
 * changed since its last call. At Start, the pairings of event and interaction type that
 * CombinationCheck treats as incompatible are logged.
 */
using UnityEngine;

public class s_Event : MonoBehaviour
{
	/// <summary>
	/// Chooses which tag PermissionCheck accepts and which Update handler runs; EventCheck needs no
	/// collider and only polls m_CheckTarget.
	/// </summary>
	public enum EventTypes		{ MotherInteraction, BlueChildInteraction, OrangeChildInteraction, MoveableObject, EventCheck };
	public enum InteractionTypes{ Lever, Button, PressurePlate, Touch, MoveableObject, EventCheck };

	/// <summary>
	/// Each entry receives Activate from ActivateTargets; null entries are skipped.
	/// </summary>
	public GameObject[] m_ActivateTargets;
	/// <summary>
	/// Receives ActivateInteractable and GetState, so it must be assigned on any path that calls
	/// InteractableObjectActivate or EventCheck.
	/// </summary>
	public GameObject m_CheckTarget;
	public EventTypes m_EventType;
	public InteractionTypes m_InteractionType;

	string m_MotherTag;
	string m_BlueChildTag;
	string m_OrangeChildTag;
	string m_MoveableObjectTag;

	/// <summary>
	/// Selects the indirect path, where the state comes back from m_CheckTarget through GetState
	/// instead of being set here.
	/// </summary>
	public bool m_InteractableObject;
	/// <summary>
	/// Set by OnTriggerEnter and cleared by OnTriggerExit for a collider whose tag fits
	/// m_EventType.
	/// </summary>
	public bool m_PermissionGranted;
	public bool m_Activated;
	/// <summary>
	/// Read only by the child Touch handlers, which then also require the mother's detach flag and
	/// the child's energy to be above zero.
	/// </summary>
	public bool m_NeedDetach;
	/// <summary>
	/// The m_Activated value seen at the last ActivateTargets call, used to detect changes.
	/// </summary>
	bool m_PreviousActivatedState;

	/// <summary>
	/// Accumulates deltaTime across EventCheck calls; with the 0.1 s default at 60 fps, a poll goes
	/// out roughly every six frames.
	/// </summary>
	float m_CheckTimer;
	float m_CheckTimerDefault;

	public KeyCode m_InteractionInputKey;
	bool m_InteractionKeyDown;

	void Start()
	{
		// Runs before the tag strings are assigned, but it reads only the enum fields and name, so
		// it does not depend on them.
		CombinationCheck();

		m_CheckTimerDefault = 0.1f;
		
		m_MotherTag			= "Mother";
		m_BlueChildTag		= "Blue Child";
		m_OrangeChildTag	= "Orange Child";
		m_MoveableObjectTag = "Moveable Object";
	}

	void Update()
	{
		switch(m_EventType)
		{
			case EventTypes.MotherInteraction:
				MotherInteractionSwitch();
				break;

			case EventTypes.BlueChildInteraction:
				BlueChildInteractionSwitch();
				break;
				
			case EventTypes.OrangeChildInteraction:
				OrangeChildInteractionSwitch();
				break;

			case EventTypes.MoveableObject:
				MoveableObjectInteractionSwitch();
				break;
				
			case EventTypes.EventCheck:
				EventCheckSwitch();
				break;
		}
	}

	//Method that determines what kind of interaction type is interacting with this object
	void MotherInteractionSwitch()
	{
		// Every mother handler runs only while a mother collider is inside the trigger; the
		// EventCheck interaction type has no case in the inner switch and does nothing here.
		if(m_PermissionGranted)
		{
			switch(m_InteractionType)
			{
				case InteractionTypes.Lever:
					MotherInteraction_Lever();
					break;

				case InteractionTypes.Button:
					MotherInteraction_Button();
					break;

				case InteractionTypes.PressurePlate:
				   	MotherInteraction_PressurePlate();
				   	break;

				case InteractionTypes.MoveableObject:
				    MotherInteraction_MoveableObject();
				    break;

				case InteractionTypes.Touch:
					MotherInteraction_Touch();
					break;
			}
		}
	}

	void BlueChildInteractionSwitch()
	{
		// Only Touch is dispatched, and permission is checked inside the handler, so for
		// interactable objects EventCheck can keep polling after the child leaves.
		switch(m_InteractionType)
		{
			case InteractionTypes.Touch:
				BlueChildInteraction_Touch();
				break;
		}
	}
	
	void OrangeChildInteractionSwitch()
	{
		switch(m_InteractionType)
		{
			case InteractionTypes.Touch:
				OrangeChildInteraction_Touch();
				break;
		};
	}

	void EventCheckSwitch()
	{
		EventCheck();
	}

	void MoveableObjectInteractionSwitch()
	{
		// While a moveable object is inside, m_Activated is set and ActivateTargets runs each
		// frame, so targets hear Activate once on entry; leaving forces m_Activated to false
		// without reporting it, so a later entry sends nothing.
		if(m_PermissionGranted == true)
		{
			MoveableObjectInteraction();
		}
		else
		{
			m_Activated = false;
		}
	}
	
	//Method that determines if the event type corresponds with the interaction type
	void CombinationCheck()
	{
		// Only reports mismatches: an incompatible pair is logged, nothing is disabled, and Update
		// still dispatches it.
		switch(m_EventType)
		{
			case EventTypes.MotherInteraction:
				switch(m_InteractionType)
				{
					case InteractionTypes.Lever:		//Compatible
						break;

					case InteractionTypes.Button:		//Compatible
						break;

					case InteractionTypes.PressurePlate:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;

					case InteractionTypes.Touch:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;

					case InteractionTypes.MoveableObject: //Compatible
						break;
						
					case InteractionTypes.EventCheck:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				}
				break;
			
			case EventTypes.BlueChildInteraction:
				switch(m_InteractionType)
				{
					case InteractionTypes.Lever:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
						
					case InteractionTypes.Button:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
						
					case InteractionTypes.PressurePlate:				//Compatible
						break;
						
					case InteractionTypes.Touch:				//Compatible
						break;

					case InteractionTypes.MoveableObject:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
						
					case InteractionTypes.EventCheck:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				}
				break;
			
			case EventTypes.OrangeChildInteraction:
				switch(m_InteractionType)
				{
					case InteractionTypes.Lever:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.Button:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.PressurePlate:				//Compatible
						break;
					
					case InteractionTypes.Touch:				//Compatible
						break;

					case InteractionTypes.MoveableObject:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.EventCheck:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				}
				break;

			case EventTypes.MoveableObject:
				switch(m_InteractionType)
				{
					case InteractionTypes.Lever:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				
					case InteractionTypes.Button:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				
					case InteractionTypes.PressurePlate:				//Compatible
						break;
				
					case InteractionTypes.Touch:				//Compatible
						break;
		
					case InteractionTypes.MoveableObject:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				
					case InteractionTypes.EventCheck:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
				}
				break;

			case EventTypes.EventCheck:
				switch(m_InteractionType)
				{
					case InteractionTypes.Lever:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.Button:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.PressurePlate:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.Touch:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.MoveableObject:
						Debug.Log (name + " : Does not have a compatible EventType and InteractionType");
						break;
					
					case InteractionTypes.EventCheck:				//Compatible		
						break;
				}
				break;
		}
	}

	//Method that determines if the colliding character or object is compatible with the assigned event type
	bool PermissionCheck(Collider a_Collider)
	{
		// Tags are compared exactly; EventCheck objects never get permission because the default
		// case returns false.
		switch(m_EventType)
		{
			case EventTypes.MotherInteraction:
				if(a_Collider.tag == m_MotherTag)
					return true;
				break;

			case EventTypes.BlueChildInteraction:
				if(a_Collider.tag == m_BlueChildTag)
					return true;
				break;

			case EventTypes.OrangeChildInteraction:
				if(a_Collider.tag == m_OrangeChildTag)
					return true;
				break;

			case EventTypes.MoveableObject:
				if(a_Collider.tag == m_MoveableObjectTag)
					return true;
				break;

			default:
				return false;
		}

		return false;
	}

	//ALL EVENT METHODS FOR MOTHER CHARACTER
	void MotherInteraction_Lever()
	{
		if(m_InteractableObject)
		{
			// GetKeyDown is true only on the press frame, so m_InteractionKeyDown is set then and
			// cleared on the next frame without a press.
			if(Input.GetKeyDown(m_InteractionInputKey) || Input.GetButtonDown("Controller X Button"))
			{
				// Toggles the checked object, such as an s_Lever; the new state arrives later
				// through EventCheck and ChangeActivateState.
				if(!m_InteractionKeyDown)
					InteractableObjectActivate();

				m_InteractionKeyDown = true;
			}
			else
				m_InteractionKeyDown = false;

			// Polled on every frame the mother stands in range, not only on presses, so a state
			// change made elsewhere is also picked up within about 0.1 s.
			EventCheck();
		}
		else
		{
			if(Input.GetKeyDown(m_InteractionInputKey) || Input.GetButtonDown("Controller X Button"))
			{
				if(!m_InteractionKeyDown)
				{
					// Only ever sets true, so after the first press ActivateTargets sees no
					// change: the first press goes from false to true and sends Activate, and a
					// second press goes from true to true and sends nothing.
					m_Activated = true;
					ActivateTargets();
				}

				m_InteractionKeyDown = true;
			}
			else
				m_InteractionKeyDown = false;
		}
	}

	/// <summary>
	/// Behaves the same way as MotherInteraction_Lever.
	/// </summary>
	void MotherInteraction_Button()
	{
		if(m_InteractableObject)
		{
			if(Input.GetKeyDown(m_InteractionInputKey) || Input.GetButtonDown("Controller X Button"))
			{
				if(!m_InteractionKeyDown)
					InteractableObjectActivate();

				m_InteractionKeyDown = true;
			}
			else
				m_InteractionKeyDown = false;

			EventCheck();
		}
		else
		{
			if(Input.GetKeyDown(m_InteractionInputKey) || Input.GetButtonDown("Controller X Button"))
			{
				if(!m_InteractionKeyDown)
				{
					m_Activated = true;
					ActivateTargets();
				}
				
				m_InteractionKeyDown = true;
			}
			else
				m_InteractionKeyDown = false;
		}
	}

	void MotherInteraction_PressurePlate()
	{
		if(m_PermissionGranted)
		{
			// Sends ActivateInteractable on every frame the permission holds, not once per entry.
			InteractableObjectActivate();
			EventCheck();
		}
	}

	void MotherInteraction_MoveableObject()
	{

	}

	void MotherInteraction_Touch()
	{
		if(m_PermissionGranted)
		{
			m_Activated = true;
			ActivateTargets();
		}
	}

	//ALL EVENT METHODS FOR BLUE CHILD CHARACTER
	void BlueChildInteraction_Touch()
	{
		// With m_NeedDetach set, the touch counts only while the mother's s_Player reports the
		// blue child detached and the blue child's s_Child energy is above zero; both objects are
		// looked up by tag every frame.
		if(m_NeedDetach)
		{
			if(GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_boyDetached && GameObject.FindWithTag("Blue Child").GetComponent<s_Child>().m_EnergyLevel > 0)
			{
				if(m_InteractableObject)
				{
					// As in the mother pressure plate handler, the toggle repeats on every frame
					// that permission holds.
					if(m_PermissionGranted)
						InteractableObjectActivate();
				
					EventCheck();
				}
				else if(m_PermissionGranted)
				{
					m_Activated = true;
					ActivateTargets();
				}
			}
		}
		else
		{
			if(m_InteractableObject)
			{
				if(m_PermissionGranted)
					InteractableObjectActivate();
				
				EventCheck();
			}
			else if(m_PermissionGranted)
			{
				m_Activated = true;
				ActivateTargets();
			}
		}
	}
	
	//ALL EVENT METHODS FOR ORANGE CHILD CHARACTER
	void OrangeChildInteraction_Touch()
	{
		// Follows the same rules as BlueChildInteraction_Touch, but uses m_girlDetached and the
		// orange child's energy.
		if(m_NeedDetach)
		{
			if(GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_girlDetached && GameObject.FindWithTag("Orange Child").GetComponent<s_Child>().m_EnergyLevel > 0)
			{
				if(m_InteractableObject)
				{
					if(m_PermissionGranted)
						InteractableObjectActivate();
					
					EventCheck();
				}
				else if(m_PermissionGranted)
				{
					m_Activated = true;
					ActivateTargets();
				}
			}
		}
	else
		{
			if(m_InteractableObject)
			{
				if(m_PermissionGranted)
					InteractableObjectActivate();
				
				EventCheck();
			}
			else if(m_PermissionGranted)
			{
				m_Activated = true;
				ActivateTargets();
			}
	}
}

	//ALL EVENT METHODS FOR MOVEABLE OBJECTS
	void MoveableObjectInteraction()
	{
		m_Activated = true;
		ActivateTargets();
	}

	//ALL EVENT METHODS FOR CONDITIONAL OBJECTS
	void EventCheck()
	{
		// Callers invoke this once per frame, so the timer throttles the GetState request; the
		// reply arrives as ChangeActivateState on this object.
		m_CheckTimer += Time.deltaTime;
		
		if(m_CheckTimer >= m_CheckTimerDefault)
		{
			m_CheckTimer = 0;
			// Passing gameObject lets the receiver reply; DontRequireReceiver stops a target
			// without GetState from logging an error.
			m_CheckTarget.SendMessage("GetState", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void InteractableObjectActivate()
	{
		m_CheckTarget.SendMessage("ActivateInteractable", SendMessageOptions.DontRequireReceiver);
	}

	//Method that sends activate function to its target if change is detected
	void ActivateTargets()
	{
		// Activate goes out only when m_Activated differs from the value recorded at the previous
		// call, and either direction counts, so turning off also sends Activate.
		if(m_Activated != m_PreviousActivatedState)
		{
			if(m_ActivateTargets != null)
			{
				foreach(GameObject i_Target in m_ActivateTargets)
				{
					// SendMessage without options requires a receiver, so a target with no
					// Activate method logs an error.
					if(i_Target != null)
						i_Target.SendMessage("Activate");
				}
			}
		}

		// Recorded even when nothing was sent, which keeps repeated calls with the same state from
		// sending anything.
		m_PreviousActivatedState = m_Activated;
	}

	//Method that changes this objects activate state
	void ChangeActivateState(bool a_ActivateState)
	{
		// Reply entry point for GetState from s_EventHandler, s_Lever or s_LeverOneWay; for
		// example, a lever reporting true after this object held false makes ActivateTargets send
		// Activate.
		m_Activated = a_ActivateState;
		ActivateTargets();
	}

	//Method that detects collisions from characters or objects
	void OnTriggerEnter(Collider a_Collider)
	{
		if(PermissionCheck(a_Collider))
			m_PermissionGranted = true;
	}

	void OnTriggerExit(Collider a_Collider)
	{
		// Any matching exit clears permission, even if another collider with the same tag is still
		// inside.
		if(PermissionCheck(a_Collider))
			m_PermissionGranted = false;
	}
}
