/*
 * Swaps textures on the loaded model's skinned meshes. The public ReplaceTexture looks up a map of
 * origin-to-replacement texture names for the given path, and the private overload then walks
 * every SkinnedMeshRenderer under the resource body. Each renderer whose main texture name matches
 * origin gets the replacement loaded in.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class AppearanceObject : MonoBehaviour {
    public void ReplaceTexture(string path)
	{
		if ( _resource.textureChangeMap != null )
		{
			Dictionary< string , string > map;
			// A path missing from textureChangeMap leaves every renderer untouched.
			if ( _resource.textureChangeMap.TryGetValue( path , out map ) )
			{
				foreach ( KeyValuePair< string , string > kPair in map )
				{
    				ReplaceTexture( kPair.Key , kPair.Value );
    			}
			}
		}
    }

	private void ReplaceTexture(string origin, string change)
	{
		GameObject body = GetResourceBody();
		if ( body != null )
		{
			SkinnedMeshRenderer[] smrs = body.GetComponentsInChildren< SkinnedMeshRenderer >();
			foreach ( SkinnedMeshRenderer smr in smrs )
			{
				if ( smr.material.mainTexture.name == origin )
				{
					Logger.Instance.DE_LOG( "[AppearanceObject] resource body name =" + origin + ", change texture to: " + change );
					Texture texture = ResourceManager.Instance.Load( change , typeof(Texture) , true ) as Texture;
					smr.material.mainTexture = texture;
				}
			}
		}
	}

	private struct UsingPart
	{
		public string resourcePartName;
		public List<string> objectList;
	}
}
