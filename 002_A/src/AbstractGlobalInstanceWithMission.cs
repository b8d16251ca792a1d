/*
 * Same scene-search lookup as AbstractGlobalInstance, on a MissionManager base.
 */
using System;
using UnityEngine;

public class AbstractGlobalInstanceWithMission<Type> : MissionManager
{
	public static Type GetGlobalInstance()
	{
		return (Type)(object)FindObjectOfType(typeof(Type));
	}
}
