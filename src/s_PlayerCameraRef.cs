/*
 * Each frame, moves this object to the main camera's horizontal position at the height of the
 * object tagged "Mother". Its rotation is built from the camera's quaternion with x and z set to
 * zero and w and y kept. Nothing happens while there is no main camera.
 */
using UnityEngine;

///ALL THIS DOES IS UPDATE THE CAMERA POSITION. NOTHING ELSE
///This is how I get around the shaking errors in the camera script

public class s_PlayerCameraRef : MonoBehaviour {

	Vector3 CameraPos;			// the camera position
	Quaternion CameraRot;		// the camera rotation
	GameObject Player;			// player reference
	
	// Use this for initialization
	void Start () {
		//find the player
		Player = GameObject.FindWithTag("Mother");
	}
	
	// Update is called once per frame
	void Update () {
		//if there is a camera
		if(Camera.main != null)
		{
			//set position of the camera
			CameraPos.x = Camera.main.transform.position.x;
			CameraPos.z = Camera.main.transform.position.z;
			// Height comes from the player rather than the camera.
			CameraPos.y = Player.transform.position.y;
			
			//get the rotation of the camera
			CameraRot.w = Camera.main.transform.rotation.w;
			CameraRot.x = 0;
			CameraRot.y = Camera.main.transform.rotation.y;
			CameraRot.z = 0;
			
			//set the transform to the camera
			transform.position = new Vector3(CameraPos.x,CameraPos.y,CameraPos.z);
			transform.rotation = new Quaternion(CameraRot.x,CameraRot.y,CameraRot.z,CameraRot.w);
		}
	}
}
