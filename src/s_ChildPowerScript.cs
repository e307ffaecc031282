/*
 * Turns a trigger area into a puzzle spot. While the child standing in it is detached from the
 * mother, the spot pulls that child onto itself, turns it toward a fixed world direction and
 * triggers its power once. It does this by pointing the child's s_ChildNav hand target at this
 * transform, and it restores the cached original target when the spot goes inactive.
 */
using UnityEngine;

public class s_ChildPowerScript : MonoBehaviour {
	Transform m_childTargetRef;
	bool m_Active = false;
	bool m_UseOnce = false;
	public enum DirToFace
	{
		Forward,
		Back,
		Left,
		Right,
	}
	public DirToFace m_Direction;

	public GameObject m_ChildObject;

	// Use this for initialization
	void Start ()
	{
		if (m_ChildObject != null)
		{
			// Caches the hand the child normally follows so that the inactive branch can give it
			// back.
			m_childTargetRef = m_ChildObject.GetComponent<s_ChildNav>().m_HandToHold;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Blue Child" && other.gameObject == m_ChildObject) {
			// m_Active is refreshed only while the spot's own child is inside, so after the child
			// leaves it keeps its last value.
			m_Active = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_boyDetached;
		}
		if (other.tag == "Orange Child" && other.gameObject == m_ChildObject) {
			m_Active = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_girlDetached;
		}
	}

	void Update()
	{
		if (m_ChildObject!=null)
		{
			if (m_Active)
			{
				m_ChildObject.GetComponent<s_ChildNav>().m_HandToHold = transform;
				m_ChildObject.GetComponent<s_ChildNav>().m_PuzzleAttachOveride = true;

				if (Vector3.Distance(transform.position, m_ChildObject.transform.position)>0.05f)
				{
					m_ChildObject.GetComponent<s_Child>().MoveToTarget(transform.position);
				}

				Quaternion l_GoalFacing = new Quaternion();
				if (m_Direction == DirToFace.Forward)
				{
					l_GoalFacing = Quaternion.LookRotation(Vector3.forward);
					Debug.DrawRay(transform.position, Vector3.forward, Color.red);
				}
				if (m_Direction == DirToFace.Back)
				{
					l_GoalFacing = Quaternion.LookRotation(Vector3.back);
					Debug.DrawRay(transform.position, Vector3.back, Color.red);
				}
				if (m_Direction == DirToFace.Left)
				{
					l_GoalFacing = Quaternion.LookRotation(Vector3.left);
					Debug.DrawRay(transform.position, Vector3.left, Color.red);
				}
				if (m_Direction == DirToFace.Right)
				{
					l_GoalFacing = Quaternion.LookRotation(Vector3.right);
					Debug.DrawRay(transform.position, Vector3.right, Color.red);
				}

				// Turns at most 5 degrees per frame toward the chosen world axis, not an axis
				// relative to the spot.
				m_ChildObject.transform.rotation = Quaternion.RotateTowards(m_ChildObject.transform.rotation, l_GoalFacing, 5.0f);

				// m_UseOnce is cleared in the inactive branch, so each new activation uses the
				// power once more.
				if (!m_UseOnce)
				{
					m_ChildObject.GetComponent<s_Child>().UsePower(1);
					m_UseOnce = true;
				}
			}
			else 
			{
				m_ChildObject.GetComponent<s_ChildNav>().m_HandToHold = m_childTargetRef;
				m_ChildObject.GetComponent<s_ChildNav>().m_PuzzleAttachOveride = false;
				m_UseOnce = false;
			}
		}
	}
}
