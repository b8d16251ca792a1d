/*
 * Lazily resolves one component per type. A destroyed or missing cached instance is replaced by a
 * scene search, or else the component is added to a "Managers" GameObject, which is created if
 * absent. Init runs after each resolve.
 */
using System;
using UnityEngine;

public class AbstractSingleton<Type> : MonoBehaviour
{
	private static Type instance;

	public static Type Instance
	{
		get
		{
			if ((instance as UnityEngine.Object) == null)
			{
				instance = (Type)(object)FindObjectOfType(typeof(Type));
				if (instance == null)
				{
					GameObject mgr = GameObject.Find("Managers");
					if (mgr != null)
						instance = (Type)(object)mgr.AddComponent(typeof(Type));
					else
						instance = (Type)(object)new GameObject("Managers").AddComponent(typeof(Type));
				}
				((AbstractSingleton<Type>)(object)instance).Init();
			}
			return instance;
		}
	}

	public static bool IsNull()
	{
		return instance == null;
	}

	public virtual void Init()
	{
	}
}
