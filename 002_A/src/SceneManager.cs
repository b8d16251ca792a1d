using UnityEngine;

/// <summary>
/// The manager of the scene now shown (MainManager.currSceneManager): ShowGetItem shows a gained
/// item's box, seen through the given camera, and hands it back; what the scene loads stays cached.
/// </summary>
public class SceneManager
{
	// Resources this scene loads are kept in the resource manager's cache.
	public const bool c_UseCaching = true;

	public GameObject ShowGetItem(Camera camera, GameObject itemBox, bool isCoinResult)
	{
		itemBox.SetActive(true);
		return itemBox;
	}
}
