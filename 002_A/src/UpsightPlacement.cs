/*
 * Requests content for an ad placement and logs it. The component does this in Start with its own
 * fields. Both static overloads turn an optional dimension JSON string into a dictionary with
 * MiniJSON, then write the placement ID and JSON to the debug log.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpsightPlacement : MonoBehaviour {
	public string placementID;
	public bool showsOverlyImmediately;
	public bool shouldAnimate;
	public string dimensionJson;

	public UpsightPlacement()
	{
		// By default content is not shown right away and is animated; Start passes these values
		// unless they are changed before it runs.
		this.showsOverlyImmediately = false;
		this.shouldAnimate = true;
	}

	// Use this for initialization
	public void Start () {
		TriggerContentForPlacement(this.placementID, this.showsOverlyImmediately, this.shouldAnimate, this.dimensionJson);
	}

	public static void TriggerContentForPlacement(string placementID, string dimensionJson = null) {
		Dictionary<string, object> o = null;
		// Null or empty JSON skips parsing, and the log line still records the placement ID.
		if(!string.IsNullOrEmpty(dimensionJson))		o = MiniJSON.Json.Deserialize(dimensionJson) as Dictionary<string, object>;
		Logger.Instance.DE_LOG("ContentRequest:"+placementID+";"+dimensionJson);
	}

	///<param name="showsOverlyImmediately">AD Show when call back(true/false)</param>
	///<param name="shouldAnimate">Animation</param>
	///<param name="dimensionJson">{ "dim1": 1,"dim2": 3,  "dim3": 1000, "dim4": 10000 }</param>
	public static void TriggerContentForPlacement(string placementID, bool showsOverlyImmediately, bool shouldAnimate = true, string dimensionJson = null) {
		Dictionary<string, object> o = null;
		if(!string.IsNullOrEmpty(dimensionJson))		o = MiniJSON.Json.Deserialize(dimensionJson) as Dictionary<string, object>;
		Logger.Instance.DE_LOG("ContentRequest:"+placementID+";"+dimensionJson);
	}
}
