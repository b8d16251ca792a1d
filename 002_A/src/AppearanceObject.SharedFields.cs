using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of AppearanceObject keep, under the names they use.
/// </summary>
public partial class AppearanceObject : MonoBehaviour
{
	protected Dictionary<string, Transform> mNodeMap;
	protected Dictionary<string, string> mEffectPositionRemap;
	protected AudioSource mLoopSound;
}
