/*
 * On Start, if the component is still enabled, it pushes the attached rigidbody once using
 * m_ForceMode; without a rigidbody nothing happens.
 */
using UnityEngine;

public class NcAddForce : NcEffectBehaviour
{
	public ForceMode m_ForceMode;
	public Vector3		m_AddForce	 =  new Vector3(0.0f, 10.0f, 0.0f);
	public Vector3		m_RandomRange=  new Vector3(0.0f, 10.0f, 0.0f);
	
	// Use this for initialization
	void Start ()
	{
		if(enabled == false)
		{
			return;
		}
		
	    AddForce();
	}
	
	void AddForce()
	{
		if(rigidbody != null)
		{
			// Each axis gets m_AddForce plus a uniform offset within plus or minus m_RandomRange,
			// so with the defaults y lands between 0 and 20.
			Vector3 force = new Vector3(Random.Range(-m_RandomRange.x, m_RandomRange.x) + m_AddForce.x,
										Random.Range(-m_RandomRange.y, m_RandomRange.y) + m_AddForce.y,
										Random.Range(-m_RandomRange.z, m_RandomRange.z) + m_AddForce.z);
			rigidbody.AddForce(force, m_ForceMode);
		}
	}
}
