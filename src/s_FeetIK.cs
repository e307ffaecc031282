/*
 * Places the character's feet on the ground in the animator's IK pass. It casts rays down from the
 * knees and tilts each foot to match the surface normal. A foot moves to its hit point plus its
 * offset only when it is already within 0.065 units of that point, so feet in mid-stride keep
 * their animated position.
 */
using UnityEngine;

public class s_FeetIK : MonoBehaviour
{
	protected Animator m_anim;
	public CharacterController cController;
	public CapsuleCollider cCollider;
	public GameObject LeftFoot,RightFoot,RightKnee,LeftKnee;
	public float m_LeftFootOffset, m_RightFootOffset;
	public bool ikActive = true;
	private RaycastHit m_LeftFootRayHit, m_RightFootRayHit;
	private Vector3 m_LeftFootTarget, m_RightFootTarget;
	
	void Start ()
	{
		m_anim =  GetComponent<Animator>();
	}
	
	/// <summary>
	/// Unity calls this only when the animator layer has its IK pass enabled; both foot rotation
	/// weights are set to full on each pass.
	/// </summary>
	void OnAnimatorIK()
	{
		if(m_anim && ikActive)
		{
			m_anim.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
			m_anim.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
			
			//Raycasts
			Physics.Raycast(LeftKnee.transform.position, Vector3.down, out m_LeftFootRayHit);
			Physics.Raycast(RightKnee.transform.position, Vector3.down, out m_RightFootRayHit);
			//Store as targets
			m_LeftFootTarget = m_LeftFootRayHit.point;
			m_RightFootTarget = m_RightFootRayHit.point;
			//ensure it is higher than the floor
			m_LeftFootTarget.y += m_LeftFootOffset;
			m_RightFootTarget.y += m_RightFootOffset;
			
			//Set rotations
			m_anim.SetIKRotation(AvatarIKGoal.RightFoot,Quaternion.FromToRotation(transform.up, m_RightFootRayHit.normal) * transform.rotation);
			m_anim.SetIKRotation(AvatarIKGoal.LeftFoot,Quaternion.FromToRotation(transform.up, m_LeftFootRayHit.normal) * transform.rotation);

			//Reposition	
			//Right foot
			if(Vector3.Distance(RightFoot.transform.position, m_RightFootRayHit.point) < 0.065f)
			{
				m_anim.SetIKPosition(AvatarIKGoal.RightFoot, m_RightFootTarget);
			}
			//Left foot
			if(Vector3.Distance(LeftFoot.transform.position, m_LeftFootRayHit.point) < 0.065f)
			{
				m_anim.SetIKPosition(AvatarIKGoal.LeftFoot, m_LeftFootTarget);
			}
		}
	}
}
