/*
 * Loads the game's data tables into GameDB's dictionaries. LoadText splits a text table into rows
 * and cells and keeps each row's per-language strings by integer ID. The other loaders fetch JSON
 * assets through ResourceManager and map them with LitJson into dictionaries keyed by name. Each
 * loader releases its asset through UnloadScriptAsset, which skips the unload when
 * MainManager.Instance.usePatch is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using Object = UnityEngine.Object;

public partial class GameDB : AbstractSingleton<GameDB>
{
	/// <summary>
	/// Fills s_tTextData from a table with one row per line, ID in the first cell then 11 language
	/// cells. A null asset falls back to Resources "Data/TextTable", which is unloaded after
	/// parsing.
	/// </summary>
	static void LoadText(TextAsset asset)
	{
		s_tTextData.Clear ();

		AbstractSingleton<Logger>.Instance.DE_LOG ("[TextData] - load text");

		TextAsset data = asset;
		if (data == null)
			data = Resources.Load ("Data/TextTable", typeof(TextAsset)) as TextAsset;

		string textFile = data.text;
		string[] splitLine = textFile.Split ('\n');
		for (int i = 0; i < splitLine.Length; i += 1) {
			string rowCell = splitLine [i];
			// Every row that passes the check below needs at least 12 cells: the ID in cell 0 and
			// languages in cells 1 to 11.
			string[] parsedCell = rowCell.Split (sSplitChar);

			// A row with one cell, such as a blank trailing line, is skipped.
			if (parsedCell.Length <= 1) {
				continue;
			}

			int index = 0;

			STextData newData = new STextData ();
			newData.ID = GetCellIntegerValue (parsedCell, index++);
			newData.text = new string[11];
			for (int lang = 0; lang < newData.text.Length; ++lang) {
				// Turns the two characters backslash and n into a real line break, so a cell can
				// hold line breaks even though rows are split on line breaks.
				newData.text [lang] = GetCellStringValue (parsedCell, index++).Replace (@"\n", "\n");
				// if translation does not exist, use the base language
				if (lang >= 2 && string.IsNullOrEmpty (newData.text [lang])) {
					// Indexes 0 and 1 are kept even when empty; only indexes 2 to 10 take index
					// 0's text.
					newData.text [lang] = newData.text [0];
				}
			}

			// A duplicate ID is logged and its row skipped, so the first row with that ID stays.
			if (s_tTextData.ContainsKey (newData.ID)) {
				AbstractSingleton<Logger>.Instance.LOG_ERROR ("TextData same ID - id : " + newData.ID);
			} else {
				s_tTextData.Add (newData.ID, newData);
			}
		}

		// Only an asset this method loaded from Resources is unloaded; an asset passed in is left
		// to the caller.
		if (asset == null)
			UnloadScriptAsset (data);

		AbstractSingleton<Logger>.Instance.DE_LOG ("[TextData] - load text okay");
	}

	static int GetCellIntegerValue(string[] cell, int index)
	{
		// An empty cell gives -1, so "" gives -1 and "42" gives 42.
		if (cell [index] != string.Empty)
			return int.Parse (cell [index]);
		else
			return -1;
	}

	static float GetCellFloatValue(string[] cell, int index)
	{
		// An empty cell gives 0.0f; other text goes through float.Parse.
		if (cell [index] != string.Empty)
			return float.Parse  (cell [index]);
		else
			return 0.0f;
	}

	static string GetCellStringValue(string[] cell, int index)
	{
		string data = cell [index];
		return data;
	}

	void Awake ()
	{
		Reload ();
	}

	static void UnloadScriptAsset( Object objectAsset)
	{
		if (!MainManager.Instance.usePatch)
			Resources.UnloadAsset (objectAsset);
	}

	void LoadOtherData()
	{
		TextAsset assetOtherData = AbstractSingleton<ResourceManager>.Instance.Load(CONSTANTS.SCRIPT_OTHER_DATA, typeof(TextAsset), true) as TextAsset;
		// With no asset, _tOtherData keeps its previous value.
		if (assetOtherData == null)
			return;

		_tOtherData = JsonMapper.ToObject<OtherData> (assetOtherData.text);
		UnloadScriptAsset (assetOtherData);
	}

	void LoadAppearances ()
	{
		_tCharacterAppearance.Clear ();

		TextAsset asset = AbstractSingleton<ResourceManager>.Instance.Load(_strCharacterAppearanceDataPath, typeof (TextAsset), true) as TextAsset;
		if (asset == null)
			return;

		List<SAppearancePart> appearance = JsonMapper.ToObject<List<SAppearancePart>> (asset.text);
		if (appearance != null) {
			foreach (SAppearancePart part in appearance) {
				if (!string.IsNullOrEmpty (part.name)) {
					// Dictionary.Add throws on a repeated name, whereas LoadText skips duplicate
					// IDs.
					_tCharacterAppearance.Add (part.name, part);
				}
			}
		}

		UnloadScriptAsset (asset);
	}

	void LoadCharacterAssets ()
	{
		// Appearances load first, so they are filled even if the resource asset below is missing.
		LoadAppearances ();
		_tCharacterResource.Clear ();

		TextAsset asset = AbstractSingleton<ResourceManager>.Instance.Load(_strCharacterResourceDataPath, typeof (TextAsset), true) as TextAsset;
		if (asset == null) {
			return;
		}

		List<SCharacterResourceData> assetData = JsonMapper.ToObject<List<SCharacterResourceData>> (asset.text);
		if (assetData != null) {
			for (int i = 0; i < assetData.Count; ++i) {
				SCharacterResourceData data = assetData [i];
				if (!string.IsNullOrEmpty (data.name)) {
					if (data.skills != null) {
						// Each skill goes through Prepare and is copied into a new
						// dictionary under the same key.
						Dictionary<string, SAttackResource> newSkills = new Dictionary<string, SAttackResource> ();
						foreach (KeyValuePair<string, SAttackResource> pair in data.skills) {
							SAttackResource attack = pair.Value;
							attack.Prepare ();
							// Storing the value back after Prepare keeps Prepare's changes even if
							// SAttackResource is a value type.
							newSkills [pair.Key] = attack;
						}
						data.skills = newSkills;
					}
					_tCharacterResource.Add (data.name, data);
				}

			}
		}

		UnloadScriptAsset (asset);
	}
}
