/*
 * Controls sounds held as named child objects. Start gives each child that has an AudioSource an
 * s_SoundStatus. The Play and Stop methods look up a child by name and either act on its
 * AudioSource at once or hand a fade to that s_SoundStatus. Attach builds such a manager on a
 * fresh instance of a Resources prefab.
 */
using UnityEngine;

public class s_SoundManager : MonoBehaviour 
{

	void Start () 
	{
		foreach (Transform child in transform)
		{
			if(child.audio != null)
			{
				child.gameObject.AddComponent("s_SoundStatus");
			}
		}
	}
	
	public void PlaySound(string name)
	{
		Transform soundClip = transform.FindChild(name);
		
		if(soundClip != null)
		{
			soundClip.audio.Play();
		}
	}
	
	public void PlaySound(string name, float time)
	{
		Transform soundClip = transform.FindChild(name);
		
		if(soundClip != null)
		{
			soundClip.audio.Play();
			soundClip.GetComponent<s_SoundStatus>().FadeIn(time);
		}
	}
	
	public void StopSound(string name)
	{
		Transform soundClip = transform.FindChild(name);
		
		if(soundClip != null)
		{
			soundClip.audio.Stop();
		}

	}
	
	public void StopSound(string name, float time)
	{
		Transform soundClip = transform.FindChild(name);
		
		if(soundClip != null)
		{
			// With no s_SoundStatus on the child, this overload does nothing.
			if(soundClip.GetComponent<s_SoundStatus>() != null)
			{
				soundClip.GetComponent<s_SoundStatus>().FadeOut(time);
			}
		}

	}

	static public s_SoundManager Attach(string resourceName, Transform attachTransform, string objectName = "Audio")
	{
		GameObject soundObject = (GameObject)Resources.Load(resourceName);
		GameObject soundClone = (GameObject)Instantiate(soundObject, attachTransform.position, Quaternion.identity);
		soundClone.transform.position = attachTransform.position;
		soundClone.transform.rotation = attachTransform.rotation;
		soundClone.transform.parent = attachTransform;
		soundClone.name = objectName;

		// The manager is added after parenting, so its Start covers the prefab's children.
		attachTransform.FindChild(objectName).gameObject.AddComponent("s_SoundManager");

		return attachTransform.FindChild(objectName).GetComponent<s_SoundManager>();
	}
}
