/*
 * Manages the in-game prop icon row and its counts, and picks a navmesh point around a given
 * center. AddProp creates one icon per prop type on first use, then updates the shared propIcons
 * and propCounts dictionaries, its label and its animations. RemoveProp relies on that state and
 * only acts once AddProp has created the icon. GetMeshIntersectionPoint casts 180 navmesh rays
 * around the center and returns either the middle of an unblocked arc or one sampled ray end.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameUIControl : AbstractGlobalInstance< InGameUIControl >
{
	Vector3 GetMeshIntersectionPoint( Vector3 center, float radius )
	{
		List< RaySt > rayToPoint = new List< RaySt >();
		List< RaySt > rightRay = new List< RaySt >();
		
		// Start angle of the current run of unblocked rays, or -1 while no run is open.
		int terPointAngle = -1;
		for ( int angle = 0; angle < 360; angle += 2 )
		{
			Vector3 targetPos = center + Quaternion.AngleAxis( angle, Vector3.up ) * Vector3.forward * radius;
			NavMeshHit hit;
			// NavMesh.Raycast returns true when the ray is stopped before reaching targetPos.
			if(NavMesh.Raycast( center, targetPos, out hit, -1 ))
			{	
				rayToPoint.Add( new RaySt( hit.position, hit.distance ) );
				if(terPointAngle != -1)
				{
					// Closes the open run: x and y hold its start and end angles, and the distance
					// holds its span. For example, unblocked from 40 up to a hit at 100 gives a
					// span of 60.
					rightRay.Add( new RaySt( new Vector3( terPointAngle, angle, 2 ), angle - terPointAngle ) );
				}
				terPointAngle = -1;
			}
			else
			{
				rayToPoint.Add( new RaySt( targetPos, radius ) );
				if(terPointAngle == -1)
				{
					terPointAngle = angle;
				}

			}
		}
		if(terPointAngle != -1)
		{
			// A run still open after the last angle is closed at 360. It is not joined with a run
			// that starts at 0.
			rightRay.Add( new RaySt( new Vector3( terPointAngle, 360, 2 ), 360 - terPointAngle ) );
		}
		rightRay.Sort( RaySt.Comparison );
		if(rightRay.Count > 0 )
		{
			AbstractSingleton< Logger >.Instance.DE_LOG( "Debug" + rightRay[0].target.x + " ~ " + rightRay[0].target.y );
			// Midpoint of the chosen run; for the 40–100 run this is 70 degrees.
			float angle = ( rightRay[0].target.x + rightRay[0].target.y) * 0.5f;
			Vector3 targetPos = center + Quaternion.AngleAxis( angle, Vector3.up ) * Vector3.forward * radius;
			return targetPos;
		}

		// Reached only when every ray was blocked. The list always holds 180 entries, so index 0
		// exists.
		rayToPoint.Sort( RaySt.Comparison );
		AbstractSingleton< Logger >.Instance.DE_LOG( "Debug" + rayToPoint[0].target + " " + rayToPoint[0].distance );

		return rayToPoint[0].target;
	}

	void ShowResultGUITest()
	{
		ShowResultGUI( receivedResult );
	}

	void ActiveScalingEffect( float scale )
	{
		CameraSmoothRotate smoothRotate = mainCameraObj.GetComponent< CameraSmoothRotate >();
		if(smoothRotate)
		{
			smoothRotate.CAM_RIGHT_OFFSET = scale;
		}
	}

	public void AttachToCannon( GameObject target )
	{
		if(target == null)
		{
			return;
		}

		// The target is parented under the first entry of mainGUIs.
		target.transform.parent = mainGUIs[0].transform;
	}
	
	public void AddProp( PROP_TYPE type, bool fromDB = false )
	{
		int singleLayer = 0;
		try
		{
			if(!fromDB)
			{
				string message;
				// Message choice depends on the declared order of PROP_TYPE, since ranges are
				// tested by comparison.
				if(PROP_TYPE.CANNON_ITEM_NEW <= type && PROP_TYPE.CANNON_ITEM_RARE >= type)
				{
					message = AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.PROP_MESSAGE_ITEM_DESC);
				}
				else if(PROP_TYPE.IGUI_REGIST_CANNON <= type && PROP_TYPE.IGUI_REGIST_SKILL_THREESHOT >= type)
				{
					message = AbstractSingleton<GameDB>.Instance.GetText(CONSTANTS.PROP_MESSAGE_BUY_DESC);
				}
				else
				{
					message = string.Empty;
				}
				if(propMessagePopupManager != null)
				{
					propMessagePopupManager.ShowPropPopup( type, message, string.Empty);
				}
			}

			// singleLayer records the last step reached, so the catch log shows where an exception
			// occurred.
			singleLayer = 1;
			GameObject propUnit;
			if(!propIcons.TryGetValue( type, out propUnit))
			{
				GameObject gObj = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.PREFAB_PROP_ICON, typeof(GameObject)) as GameObject;
				if(gObj == null)
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("No existed Prefab : " + type);
					return;
				}
				
				propUnit = Instantiate(gObj, Vector3.zero, Quaternion.identity) as GameObject;
				if(propUnit == null)
				{
					AbstractSingleton<Logger>.Instance.LOG_ERROR("instance error and cannot create. : " + type);
					return;
				}
				
				propUnit.transform.parent = propIconRow;
				propUnit.transform.localScale = Vector3.one;
				// Icons are spaced 28 units apart in creation order.
				propUnit.transform.localPosition = new Vector3(28 * propIcons.Count, 0, 0);
				UISprite propSprite = propUnit.GetComponentInChildren<UISprite>();
				if(propSprite != null)
				{
					propSprite.spriteName = propIconSpriteNames[type];
				}
				
				propIcons.Add(type, propUnit);
			}
			
			singleLayer = 2;
			int count;
			if(!propCounts.TryGetValue( type, out count))
			{
				propCounts.Add(type, 0);
			}
			
			singleLayer = 3;
			// The animation starts only when the type had no counted props before this call.
			if( propCounts[type] <= 0 )
			{
				ActivePropAnimation( type, true, fromDB );
			}

			singleLayer = 4;
			// Props loaded from the database do not raise the count.
			if( !fromDB )
			{
				propCounts[type] += 1;
			}
			
			singleLayer = 5;
			SetScalingEffect( propUnit, true, true, 1.2f, fromDB );
			singleLayer = 6;
			UILabel propLabel = propUnit.GetComponentInChildren<UILabel>();
			// The label shows at least 1, so a database-loaded prop displays "1" while its count
			// stays 0.
			count = Mathf.Max(propCounts[type], 1);
			propLabel.text = count.ToString();
			singleLayer = 7;
		}
		catch( System.Exception e )
		{
			AbstractSingleton< Logger >.Instance.LOG_ERROR( "HasException Add : " + type + ", singleLayer = " + singleLayer + " : " + e.ToString() );
		}
	}

	public void RemoveProp( PROP_TYPE type )
	{
		GameObject propUnit;
		if(!propIcons.TryGetValue( type, out propUnit))
		{
			AbstractSingleton< Logger >.Instance.DE_LOG( "Existed Prop Remove : " + type );
			return;
		}

		// A count of zero also covers props added only from the database, so they cannot be
		// removed here.
		if(propCounts[type] <= 0)
		{
			AbstractSingleton< Logger >.Instance.DE_LOG( "Remove None Exist : " + type );
			return;
		}

		propCounts[type] -= 1;
		UILabel propLabel = propUnit.GetComponentInChildren<UILabel>();
		int count = Mathf.Max(propCounts[type], 0);
		propLabel.text = count.ToString();
		if(propCounts[type] <= 0)
		{
			ActivePropAnimation( type );
		}
	}
}
