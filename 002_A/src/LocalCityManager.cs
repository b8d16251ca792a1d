using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's town, whose buildings a mail can deliver (enCommonMailAttachType.BUILDING): the
/// mail's text names the building by its id.
/// </summary>
public class LocalCityManager : MonoBehaviour
{
	private Dictionary<Definitions.BUILDING_ID, CityBuilding> buildings = new Dictionary<Definitions.BUILDING_ID, CityBuilding>();

	void Awake()
	{
		foreach (CityBuilding building in GetComponentsInChildren<CityBuilding>(true))
		{
			buildings[building.buildingID] = building;
		}
	}

	public CityBuilding GetCityBuilding(Definitions.BUILDING_ID id)
	{
		CityBuilding building;
		buildings.TryGetValue(id, out building);
		return building;
	}
}

/// <summary>
/// One building of the town, with its id and shown name.
/// </summary>
public class CityBuilding : MonoBehaviour
{
	public Definitions.BUILDING_ID buildingID;
	public string buildingName;

	public string GetBuildingName()
	{
		return buildingName;
	}
}
