/*
 * Drives a child's NavMeshAgent each frame: it widens the walkable areas once the puzzle door's
 * animator reports Activated, and carries the child up with the final lift while it is below the
 * lift's destination. Otherwise UpdatePosition eases the child's height onto the ground under it
 * and turns it toward its movement. Update then decides whether the child holds the mother's hand
 * and, if so, steers the agent to that hand. Update and UpdatePosition share m_CurrentHeight and
 * m_lastPosition; the last one is written at the end of each Update and read by the next frame's
 * UpdatePosition. Start must run first to cache the agent, and m_Puzzle4, m_Puzzle7_Lift, an
 * s_Child component and a Mother-tagged object with s_Player are all dereferenced every frame.
 */
using UnityEngine;

public class s_ChildNav : MonoBehaviour {

	/// <summary>
	/// While the child is attached, this becomes the agent destination every frame.
	/// </summary>
	public Transform m_HandToHold;				// leftHand position from mom

	/// <summary>
	/// Recomputed in every Update from the tag, the trapped state and the mother's detach flags; it
	/// starts true.
	/// </summary>
	private bool m_Attached;					// Currently attached to player (Recieved from player script)
	/// <summary>
	/// When true, the tag checks are skipped and the child is forced to attached.
	/// </summary>
	public bool m_PuzzleAttachOveride;			// Forced attach from puzzle scripts (True == attached)

	private NavMeshAgent m_Agent;				// NavMesh component
	/// <summary>
	/// Compared against the new position in UpdatePosition to get a facing direction; anything
	/// under 0.01 units counts as not moving.
	/// </summary>
	private Vector3 m_lastPosition;				// position before current position (to determining a direction)

/*Terrain ski start*/
	float m_WantedHeight;						// Ideal height
	/// <summary>
	/// Eased toward m_WantedHeight, the y of the last Walkable hit, which is kept when the ray
	/// misses. Each UpdatePosition closes 10*deltaTime of the gap, so a 0.5 gap at deltaTime 0.02
	/// moves 0.1 that frame.
	/// </summary>
	float m_CurrentHeight;						// Current height
/*Terrain ski end*/
	// Puzzle variables
	//	-------------------------------------------
	public GameObject	m_Puzzle4;			// Ref to puzzle to know if to use new nav mesh
	//	-------------------------------------------
	public GameObject	m_Puzzle7_Lift;		// Ref to puzzle 7 to know if lift is up
	//	-------------------------------------------


	// Use this for initialization
	void Start ()
	{
		// Cached once here; every agent access in Update depends on it.
		m_Agent = GetComponent<NavMeshAgent>();		// Get nav mesh component
		// Until Update recomputes it, the child follows the hand.
		m_Attached = true;											// Attach to mum by default
		// Starting from the spawn height means the first easing step does not pull the child up
		// from zero.
		m_CurrentHeight = transform.position.y;						// Current height should be starting height at first
	}

	// Update is called once per frame
	void Update ()
	{
		// If door opened by button and need changable physics 
		if(m_Puzzle4.GetComponent<Animator>().GetBool("Activated"))
		{
			//Turn off layer to override
			m_Agent.walkableMask = (1 << NavMesh.GetNavMeshLayerFromName("Default")) |
				(1 << NavMesh.GetNavMeshLayerFromName("Changing"));
		}


		//Puzzle 7 code --------------------------------------
		s_FinalLift l_Lift = m_Puzzle7_Lift.GetComponent<s_FinalLift>();					// Get reference to the lift controller
		
		//If at top|bottom and child not ontop of lift...allow movement
		if(l_Lift.m_Activated)
		{
			// The 0.1 margin means a child at 4.95 under a destination of 5 counts as arrived
			// (5.05 is not below 5), so control returns to the agent.
			if(this.transform.position.y + 0.1f < l_Lift.m_Destination.transform.position.y)
			{
				// The agent must stop writing its position, or it would overwrite the y that is
				// set by hand below.
				m_Agent.updatePosition = false;															// Stop NavMesh fucking it up
				// The child's y follows the second entry of m_LiftComponents, while x and z stay
				// unchanged.
				this.transform.position = new Vector3(this.transform.position.x, 						// Move child up with lift
				                                      l_Lift.m_LiftComponents[1].transform.position.y,
				                                      this.transform.position.z);

				// Syncing the height here makes later easing start from the lifted height instead
				// of dropping the child back down.
				m_CurrentHeight = this.transform.position.y;											// Make sue current height is where child is
			}
			else																						// Give back control
			{
				// This only flips the flag when it was turned off during a lift ride.
				if(!m_Agent.updatePosition)																// Don't need to call every frame
				{
					m_Agent.updatePosition = true;														// Give back control
				}

				// Ground snapping and facing only apply once the child is level with the lift
				// destination.
				UpdatePosition();																		// This was being called on the else bellow
			}
		}
		else	// Normal puzzle activation
		{

			if(!m_Agent.updatePosition)																	// Don't need to call every frame
			{
				m_Agent.updatePosition = true;															// Give back control
			}

			// With no lift active, the child always follows the terrain.
			UpdatePosition();
		}

		//Check which child is atatched to main character 
		if(tag == "Orange Child" && !m_PuzzleAttachOveride)	// Orange == girl
		{
			// Being trapped overrides the mother's flag and releases the hand.
			if (!GetComponent<s_Child>().m_TrappedActive)
			{
				// The mother is found by tag every frame, and attachment is the inverse of her
				// m_girlDetached flag.
				m_Attached = !GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_girlDetached;
			}
			else if (GetComponent<s_Child>().m_TrappedActive)		// If child is trapped no hand holding
			{
				m_Attached = false;
			}
		}
		else if (tag == "Blue Child" &&  !m_PuzzleAttachOveride)	// Blue == boy
		{
			if(!GetComponent<s_Child>().m_TrappedActive)
			{
				// This mirrors the girl's case, using the mother's m_boyDetached flag.
				m_Attached = !GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_boyDetached;
			}
			else if (GetComponent<s_Child>().m_TrappedActive)		// If child is trapped no hand holding
			{
				m_Attached = false;
			}
		}
		else if (m_PuzzleAttachOveride)							// This means atached from puzzle script.
		{
			// A child with any other tag and no override keeps whatever m_Attached held from the
			// previous frame.
			m_Attached = true;
		}

		//If child attached, follow main character 
		if(m_Attached)
		{
			//Navigation controller to hand
			m_Agent.destination = m_HandToHold.position;
		}

		// Update direction in last frame
		m_lastPosition = transform.position;
	}

	// Figure out current position.
	void UpdatePosition()
	{
/*Terrain ski start*/
		//RayCheck down to grab current terrain height
		Ray l_findTerrain = new Ray(transform.position + new Vector3(0,3,0), Vector3.down);
		// The ray starts 3 units above the child, so ground slightly higher than its feet is still
		// found.
		RaycastHit l_terrainHit;
		
		
		// The mask limits hits to the Walkable layer; when nothing is hit, m_WantedHeight keeps
		// its previous value.
		LayerMask l_rayMask = 1 << LayerMask.NameToLayer("Walkable");

		// Physics RayCast down the y axis
		if (Physics.Raycast(l_findTerrain,out l_terrainHit, Mathf.Infinity, l_rayMask))
		{
			// Check if the raycast hit terrain
			if (l_terrainHit.transform.gameObject.layer == LayerMask.NameToLayer("Walkable"))
			{
				//Set the wanted height point of the character.
				m_WantedHeight = l_terrainHit.point.y;
			}
		}
		
		//Get the diffrence between where we are going and where we are now
		float l_heightDiffrence = m_WantedHeight - m_CurrentHeight;            
		
		//If we are not currently at the wanted height move us towards it
		if (m_CurrentHeight != m_WantedHeight)
		{
			//The new height will be the current plus the time passed in seconds of the game running multiplyed by the speed this charater goes up and down
			m_CurrentHeight += l_heightDiffrence * 10.0f * Time.deltaTime;
		}
		
		//Update our position with the new height
		this.transform.position = new Vector3(transform.position.x, m_CurrentHeight, transform.position.z);

/*Terrain ski end*/

		//make the forward direction lay flat
		m_lastPosition.y = this.transform.position.y;
		//if the last position to the current position is big enough
		if (Vector3.Distance(this.transform.position, m_lastPosition) > 0.01f)
		{
			//make the direction vector
			Vector3 l_moveDirection = this.transform.position - m_lastPosition;
			
			//find the rotation from the Vector
			Quaternion l_turnRotation = Quaternion.LookRotation(l_moveDirection);
			
			//disable nav agent. And rotate towards the path direction
			m_Agent.updateRotation = false;
			// Copying the current y into m_lastPosition flattens the direction, so the child never
			// pitches. Agent rotation is switched off and is not switched back on here.
			// RotateTowards caps turning at 20 degrees per frame, not scaled by time.
			this.transform.rotation = Quaternion.RotateTowards (this.transform.rotation, l_turnRotation, 20f);
		}
	}
}
