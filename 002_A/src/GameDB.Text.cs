using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by a string key (the screens' and the start path's labels and messages), and the language
/// they are shown in.
/// </summary>
public partial class GameDB : AbstractSingleton<GameDB>
{
	const string LOCALIZED_TEXT_PATH = "Data/LocalizedText";
	const string LOADING_TIP_KEY = "LOADING_TIP_";

	private static Dictionary<string, STextData> s_tLocalizedText = null;

	/// <summary>
	/// The text of a key in the current language, from the keyed text table (read on first use);
	/// a language without a translation gives the first language, and a key the table does not
	/// hold answers the key itself.
	/// </summary>
	public static string GetLocalizedString(string key)
	{
		if (s_tLocalizedText == null)
			LoadLocalizedText();

		STextData data;
		if (key != null && s_tLocalizedText.TryGetValue(key, out data))
			return SelectLanguage(data);

		return key;
	}

	/// <summary>
	/// Fills the keyed texts from a table with one row per line: the key, then one cell per
	/// language in the order of the Language enum.
	/// </summary>
	static void LoadLocalizedText()
	{
		s_tLocalizedText = new Dictionary<string, STextData>();

		TextAsset data = Resources.Load(LOCALIZED_TEXT_PATH, typeof(TextAsset)) as TextAsset;
		if (data == null)
		{
			AbstractSingleton<Logger>.Instance.LOG_WARNING("[LocalizedText] - no table at " + LOCALIZED_TEXT_PATH);
			return;
		}

		foreach (string line in data.text.Split('\n'))
		{
			string[] parsedCell = line.TrimEnd('\r').Split(sSplitChar);
			if (parsedCell.Length <= 1)
				continue;

			STextData newData = new STextData();
			newData.text = new string[parsedCell.Length - 1];
			for (int i = 0; i < newData.text.Length; ++i)
				newData.text[i] = parsedCell[i + 1].Replace(@"\n", "\n");

			s_tLocalizedText[parsedCell[0]] = newData;
		}

		UnloadScriptAsset(data);
	}

	/// <summary>
	/// Loads only the texts (the loading screens' table and the keyed texts), for a GameDB made
	/// before the game tables are patched.
	/// </summary>
	public void InitTranslationData()
	{
		LoadText(null);
		LoadLocalizedText();
	}

	/// <summary>
	/// A loading tip by its number.
	/// </summary>
	public string GetLoadingTipText(int index)
	{
		return GetLocalizedString(LOADING_TIP_KEY + index);
	}

	/// <summary>
	/// After the player picks a language in the options: texts are shown in it from now on (AUTO
	/// keeps the current one), and the fonts of that language are set.
	/// </summary>
	public static void ResetLanguageData()
	{
		Language language = Preference.GetLanguageType();
		if (language != Language.AUTO)
			lang = language;

		ResourceManager.ReloadLocalizationConfig();
	}
}
