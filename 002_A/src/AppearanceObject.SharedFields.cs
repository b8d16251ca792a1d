using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state the pieces of AppearanceObject keep, under the names they use.
/// </summary>
public partial class AppearanceObject : MonoBehaviour
{
	protected Dictionary<string, Transform> c22ae1bf1a3d398c2acf5792dcad3210a;
	protected Dictionary<string, string> c5507604beb678693804a5fe67d9c13ca;
	protected AudioSource cee937eb46846f04bc5b15eeace032640;
}
