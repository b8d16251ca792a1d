using UnityEngine;

/// <summary>
/// The billboard script of an effect. DamageEffect holds a field of this type and calls none of
/// its members, so it has none.
/// </summary>
public class BillboardEffect : MonoBehaviour
{
}
