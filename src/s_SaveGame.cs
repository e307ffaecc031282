/*
 * Saves and restores a checkpoint. On the first Update it reads PlayerPrefs into the player, both
 * children, several puzzle objects and the collectables, unless the NewGame flag is 1 or m_doLoad
 * is false. After that, every frame it scans its own child transforms for an activated one whose
 * name differs from the last saved checkpoint; each child is expected to carry an s_VirtualEvent.
 * That child becomes the saved checkpoint and all its siblings are deactivated. The current
 * positions, puzzle flags and collectable flags are then written back under the same keys the load
 * reads, with flags stored as 1 for true and 0 for false.
 */
using UnityEngine;
using System.Collections.Generic;


public class s_SaveGame : MonoBehaviour
{
	public GameObject m_player;
	public GameObject m_blueChild;
	public GameObject m_orangeChild;
	public GameObject m_finalDoor;
    public List<GameObject> m_collectables;

    public GameObject m_gate;
    public GameObject m_puzzle4;
    public GameObject m_puzzle5;
    public GameObject m_endPuzzleFrontDoor;
    public GameObject m_endPuzzleGate;

    public GameObject m_bridgeEndDarknessSnatcher;

	public bool m_doLoad = true;
	public string m_saveName = string.Empty;

	/// <summary>
	/// Set once the load step has run or been skipped, so restoring happens on a single frame only.
	/// </summary>
	private bool m_gameLoaded;
	
	void Start ()
	{
		m_gameLoaded = false;
	}
	
	void Update ()
	{

		if(!m_gameLoaded)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so when no NewGame entry is stored
			// the saved data is loaded; missing position keys likewise read as 0.
			bool newGame = (PlayerPrefs.GetInt("NewGame")==1);

			if(!newGame && m_doLoad)
			{
				// Restoring the last checkpoint name keeps that checkpoint, if it is still
				// activated, from being saved again by the scan below.
				m_saveName = PlayerPrefs.GetString("SaveName");
				m_player.GetComponent<s_Player>().ActivateBlast = true;

				m_player.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"),
				                                          PlayerPrefs.GetFloat("PlayerY"), 
				                                          PlayerPrefs.GetFloat("PlayerZ"));
				
				m_blueChild.GetComponent<s_Child>().m_currentState = s_Character.m_states.Idle;
				m_blueChild.GetComponent<s_Child>().CancelTimerLock();
				// The agent is switched off while the child is moved and switched back on
				// afterwards, so the agent takes up the new position rather than its old one.
				m_blueChild.GetComponent<NavMeshAgent>().enabled = false;
				m_blueChild.transform.position = new Vector3(PlayerPrefs.GetFloat("BlueChildX"),
				                                             PlayerPrefs.GetFloat("BlueChildY"), 
				                                             PlayerPrefs.GetFloat("BlueChildZ"));
				m_blueChild.GetComponent<NavMeshAgent>().enabled = true;
				
				m_orangeChild.GetComponent<s_Child>().m_currentState = s_Character.m_states.Idle;
				m_orangeChild.GetComponent<s_Child>().CancelTimerLock();
				m_orangeChild.GetComponent<NavMeshAgent>().enabled = false;
				m_orangeChild.transform.position = new Vector3(PlayerPrefs.GetFloat("OrangeChildX"),
				                                               PlayerPrefs.GetFloat("OrangeChildY"),
				                                               PlayerPrefs.GetFloat("OrangeChildZ"));
				m_orangeChild.GetComponent<NavMeshAgent>().enabled = true;

                if (PlayerPrefs.GetInt("Gate") == 1)
                {
                    m_gate.GetComponent<s_FrontGateScript>().LoadActivated();
                }
                if (PlayerPrefs.GetInt("Puzzle4") == 1)
                {
                    m_puzzle4.GetComponent<s_Crane>().LoadActivated();
                }
                if (PlayerPrefs.GetInt("Puzzle5") == 1)
                {
                    m_puzzle5.GetComponent<s_CratePuzzle>().LoadActivated();
                }
                if (PlayerPrefs.GetInt("EndFrontDoor") == 1)
                {
                    m_endPuzzleFrontDoor.GetComponent<s_FrontGateScript>().LoadActivated();
                }
                if (PlayerPrefs.GetInt("EndGate") == 1)
                {
                    m_endPuzzleGate.GetComponent<s_Gate>().LoadActivated();
                }
				if (PlayerPrefs.GetInt("FinalDoor") == 1)
				{
					m_finalDoor.GetComponent<s_Door_Integral>().LoadActivated();
				}

                // Collectables are keyed by their index in m_collectables (Collectable0,
                // Collectable1, ...), so reordering the list changes which saved flag each one
                // gets.
                int i = 0;
                foreach (GameObject collectable in m_collectables)
                {
                    if (PlayerPrefs.GetInt("Collectable" + i) == 1)
                    {
                        collectable.GetComponent<s_Collectable>().m_collected = true;
                        collectable.GetComponent<s_Collectable>().m_Activated = true;
                    }
                    i++;
                }
            }
			m_gameLoaded = true;
		}
		
		foreach (Transform child in transform)
		{
			// The name check means an activated checkpoint saves only once. For example, with A
			// saved, activating B saves B and deactivates A; on the next frame B still reads
			// activated but equals m_saveName, so nothing is written.
			if(child.GetComponent<s_VirtualEvent>().m_Activated && child.name != m_saveName)
			{
				foreach (Transform otherChild in transform)
				{
					if(otherChild != child)
					{
						otherChild.GetComponent<s_VirtualEvent>().Deactivate();
					}
				}
				m_saveName = child.name;
				PlayerPrefs.SetString("SaveName", m_saveName);
				PlayerPrefs.SetFloat("PlayerX", m_player.transform.position.x);
				PlayerPrefs.SetFloat("PlayerY", m_player.transform.position.y);
				PlayerPrefs.SetFloat("PlayerZ", m_player.transform.position.z);
				PlayerPrefs.SetFloat("BlueChildX", m_blueChild.transform.position.x);
				PlayerPrefs.SetFloat("BlueChildY", m_blueChild.transform.position.y);
				PlayerPrefs.SetFloat("BlueChildZ", m_blueChild.transform.position.z);
				PlayerPrefs.SetFloat("OrangeChildX", m_orangeChild.transform.position.x);
				PlayerPrefs.SetFloat("OrangeChildY", m_orangeChild.transform.position.y);
				PlayerPrefs.SetFloat("OrangeChildZ", m_orangeChild.transform.position.z);
                PlayerPrefs.SetInt("Gate", (m_gate.GetComponent<s_FrontGateScript>().m_Activated) ? 1 : 0);
                PlayerPrefs.SetInt("Puzzle4", (m_puzzle4.GetComponent<s_Crane>().m_Activated) ? 1 : 0);
                PlayerPrefs.SetInt("Puzzle5", (m_puzzle5.GetComponent<s_CratePuzzle>().m_Activated) ? 1 : 0);
                PlayerPrefs.SetInt("EndFrontDoor", (m_endPuzzleFrontDoor.GetComponent<s_FrontGateScript>().m_Activated) ? 1 : 0);
                PlayerPrefs.SetInt("EndGate", (m_endPuzzleGate.GetComponent<s_Gate>().m_Activated) ? 1 : 0);
                // The final door is saved from m_completed, while the other puzzles use
                // m_Activated.
                PlayerPrefs.SetInt("FinalDoor",
                                   (m_finalDoor.GetComponent<s_Door_Integral>().m_completed) ? 1 : 0);

                int i = 0;
                foreach (GameObject collectable in m_collectables)
                {
                    PlayerPrefs.SetInt("Collectable" + i,
                                       (collectable.GetComponent<s_Collectable>().m_collected) ? 1 : 0);
                    i++;
                }
                // Leaves the scan over child transforms, so at most one checkpoint is saved per
                // frame.
                break;
			}
		}
	}
}
