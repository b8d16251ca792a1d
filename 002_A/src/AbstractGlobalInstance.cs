/*
 * Base for scene components that find themselves by a scene search, with an overridable back-key
 * hook and a check for a shown close popup.
 */
using System;
using UnityEngine;

public class AbstractGlobalInstance<Type> : MonoBehaviour
{
	public static Type GetGlobalInstance()
	{
		return (Type)(object)FindObjectOfType(typeof(Type));
	}

	public virtual bool BackKeyFunction()
	{
		return false;
	}

	protected bool CheckDontExecFunction()
	{
		return AbstractSingleton<MainManager>.Instance.GetCommonGUIControl().ClosePopupShown();
	}
}
