using UnityEngine;

/// <summary>
/// A ground trigger's properties: the speed ratio a character walks at on it.
/// </summary>
public class PropertyObject : MonoBehaviour
{
	public float speedRatio = 1f;
}
