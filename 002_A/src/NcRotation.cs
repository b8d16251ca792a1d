#region   Description
/***  Effect Add Component 
*    파티클 컴포넌트를 회전 Script. 
***/
#endregion

using UnityEngine;

/// <summary>
///     Particle Effect Component. 
///     Rotation Script.
/// </summary>
public class NcRotation : NcEffectBehaviour
{
    public bool		m_bWorldSpace		= false;	//!< rotation value 적용 space. World / Local
	/// <summary>
	/// Degrees per second per axis; at 0.02s frame time, 500 turns 10 degrees.
	/// </summary>
	public Vector3	m_vRotationValue	= new Vector3 (0.0f, 0.0f, 500.0f);

    // Update for every Frame
    void Update()
    {
        // Transform of this effect object
		Transform transParent = transform;

		// 회전 수치 / 방향
		float	fRotateByX	= NcEffectBehaviour.GetEngineDeltaTime () * m_vRotationValue.x;
		float	fRotateByY	= NcEffectBehaviour.GetEngineDeltaTime () * m_vRotationValue.y;
		float	fRotateByZ	= NcEffectBehaviour.GetEngineDeltaTime () * m_vRotationValue.z;

		Space spaceValue = (m_bWorldSpace == true) ? Space.World : Space.Self;
		transParent.Rotate (fRotateByX, fRotateByY, fRotateByZ, spaceValue);
    }

    public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
    {
        // Scales the stored speed in place, so calls compound: 500 at rate 0.5 becomes 250, then
        // 125.
        m_vRotationValue *= fSpeedRate;
    }
}
