/*
 * Each frame while m_En is true, clamps the chosen Euler angles of Bone's world rotation and
 * writes the rotation back. Unity reports eulerAngles in 0..360, so a tilt of -5 degrees reads as
 * 355. With the default XMax of 10, that angle clamps to 10, not toward the minimum.
 */
using UnityEngine;

public class s_RotationLimiter : MonoBehaviour {

public GameObject Bone; //place the bone on which you want to apply the constraint
	 //check the axis you want to constraint
	 public bool LockX;
	 public bool LockY;
	 public bool LockZ;

	 public bool m_En = true;
	 //set the minimum and maximum values for x, y and z
	 public float XMin ;
	 public float YMin ;
	 public float ZMin ;

	 /// <summary>
	 /// Limits are in degrees. With XMin 0 and XMax 10, an x angle of 25 becomes 10.
	 /// </summary>
	 public float XMax = 10.0f;
	 public float YMax = 10.0f ;
	 public float ZMax = 10.0f ;

	void Update () {

	if(m_En)
	{
	  //get current rotation angles and then clamp them to the desired angle
	  Vector3 angleFix =  Bone.transform.rotation.eulerAngles;

	  if (LockX ) angleFix.x = Mathf.Clamp(angleFix.x,XMin,XMax);
	  if (LockY ) angleFix.y = Mathf.Clamp(angleFix.y,YMin,YMax);
	  if (LockZ ) angleFix.z = Mathf.Clamp(angleFix.z,ZMin,ZMax);
	 
	  //convert updated angles back to quaternion
	  Bone.transform.rotation = Quaternion.Euler(angleFix);
	}

	}		
}
