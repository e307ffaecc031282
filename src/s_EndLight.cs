/*
 * Sets this light's intensity to 1 once the mother is within m_DimDistance, and never lowers it
 * again.
 */
using UnityEngine;

public class s_EndLight : MonoBehaviour 
{

	public GameObject m_Mother;
	public float m_DimDistance;
	void Start () 
	{
	
	}
	

	void Update () 
	{
		if(Vector3.Distance(m_Mother.transform.position,this.transform.position) < m_DimDistance)
		{
			this.gameObject.light.intensity = 1;
		}
	
	}
}
