using UnityEngine;

/// <summary>
/// The prefabs that effects are made from, each loaded once by its path and handed out again.
/// </summary>
public class ObjectPool : AbstractSingleton<ObjectPool>
{
	System.Collections.Generic.Dictionary<string, Object> prefabs = new System.Collections.Generic.Dictionary<string, Object>();

	public Object Spawn(string path, bool keep)
	{
		Object prefab;
		if (!prefabs.TryGetValue(path, out prefab) || prefab == null)
		{
			prefab = AbstractSingleton<ResourceManager>.Instance.Load(path, typeof(GameObject), keep, null);
			prefabs[path] = prefab;
		}
		return prefab;
	}
}
