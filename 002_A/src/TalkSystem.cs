using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TalkSystem : MonoBehaviour
{
	private const string PLAY_TALK = "PlayTalk";
	private const string NAME_TAG = "<NAME>";
	
	public class TalkData
	{
		public int ID;
		public Dictionary<int,AbstractLogic> inGameCharacterMap = null;
		public CallbackHandler handler = null;
		public bool completed;
		public List<string> arguments;

		public TalkData(int id, Dictionary<int,AbstractLogic> charaMap = null, CallbackHandler hand = null, List<string> args = null)
		{
			ID = id;
			inGameCharacterMap = charaMap;
			handler = hand;
			completed = false;
			arguments = args;
		}
		/// <summary>
		/// A talk of one line given by its text key (or its text) instead of a talk table scene.
		/// </summary>
		public string text;

		public TalkData(string textKey, Dictionary<int,AbstractLogic> charaMap = null, CallbackHandler hand = null, List<string> args = null)
			: this(0, charaMap, hand, args)
		{
			text = textKey;
		}
	}
	
	private static Dictionary<int, string> commands = new Dictionary<int, string>();

	public void StartTalk(TalkData data)
	{
		// Stopping by name first keeps at most one PlayTalk running on this component. Stopping by
		// name only affects coroutines started by name, so both calls must use the string form.
		StopCoroutine(PLAY_TALK);
		StartCoroutine(PLAY_TALK,data);
	}

	private void Awake () {
		// The table is static and shared by every instance, so only the first Awake fills it.
		// Later instances reuse it.
		if (commands.Count == 0)
		{
			commands[(int)'A'] = "ACT";
			commands[(int)'B'] = "BGM";
			commands[(int)'C'] = "CAM";
			commands[(int)'D'] = "DAT";
			commands[(int)'E'] = "EQP";
			commands[(int)'E'] = "EXP";
			commands[(int)'F'] = "FAC";
			commands[(int)'G'] = "GLV";
			commands[(int)'I'] = "ITM";
			commands[(int)'J'] = "JMP";
			commands[(int)'K'] = "KDS";
			commands[(int)'M'] = "MOT";
			commands[(int)'M'] = "MOV";
			commands[(int)'N'] = "NUL";
			commands[(int)'N'] = "NUR";
			commands[(int)'S'] = "SAV";
			commands[(int)'S'] = "SBA";
			commands[(int)'S'] = "SBB";
			commands[(int)'S'] = "SBC";
			commands[(int)'S'] = "SBD";
			commands[(int)'S'] = "SBE";
			commands[(int)'S'] = "SDI";
			commands[(int)'S'] = "SEC";
			commands[(int)'S'] = "SPE";
			commands[(int)'S'] = "STA";
		}
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}

	/// <summary>
	/// Plays one talk: the lines of its scene in the order their NextIDs give (or its one text).
	/// A line's text takes the player's name in place of NAME_TAG and the talk's arguments in its
	/// {0}, {1}, ... places. A narrator the talk maps to an in-game character says the line in
	/// that character's speech bubble for the line's time; any other line shows in the common
	/// dialogue window until it is tapped, or for its time when it is automatic. Then the window
	/// closes, the talk is completed and its handler is called back with it. A scene the talk
	/// table does not hold completes at once.
	/// </summary>
	private IEnumerator PlayTalk(TalkData data)
	{
		List<GameDB.STalkText> lines = new List<GameDB.STalkText>();
		if (data.text != null)
		{
			GameDB.STalkText line = new GameDB.STalkText();
			lines.Add(line);
		}
		else
		{
			List<GameDB.STalkText> scene;
			if (AbstractSingleton<GameDB>.Instance.GetDTalkText(data.ID, out scene) && scene.Count > 0)
			{
				// A scene starts at its first row and goes on by NextID until a row has none.
				GameDB.STalkText line = scene[0];
				for (;;)
				{
					lines.Add(line);
					int next = scene.FindIndex(row => row.ID == line.NextID);
					if (line.NextID == 0 || next < 0 || lines.Count > scene.Count)
						break;
					line = scene[next];
				}
			}
		}

		CommonGUIControl commonGUI = AbstractSingleton<MainManager>.Instance.GetCommonGUIControl();
		bool windowShown = false;
		List<AbstractLogic> speakers = new List<AbstractLogic>();
		foreach (GameDB.STalkText line in lines)
		{
			string text = data.text != null ? GameDB.GetLocalizedString(data.text) : AbstractSingleton<GameDB>.Instance.GetText(line.TextID);
			text = text.Replace(NAME_TAG, Network.Instance.GetMyInfo().playername);
			if (data.arguments != null && data.arguments.Count > 0)
				text = string.Format(text, data.arguments.ToArray());

			AbstractLogic speaker = null;
			if (data.inGameCharacterMap != null)
				data.inGameCharacterMap.TryGetValue(line.Narrator, out speaker);

			if (speaker != null)
			{
				speaker.ShowSpeechBubble(text);
				if (!speakers.Contains(speaker))
					speakers.Add(speaker);
				yield return new WaitForSeconds(line.time);
			}
			else
			{
				CommonUIIntroDialogue.Dialogue dialogue = new CommonUIIntroDialogue.Dialogue(text, CommonUIIntroDialogue.DEFAULT_CHAR, true, line.Auto == 0);
				commonGUI.ShowIntroDialogue(dialogue);
				windowShown = true;
				if (line.Auto != 0)
				{
					yield return new WaitForSeconds(line.time);
				}
				else
				{
					while (!dialogue.finished)
						yield return null;
				}
			}
		}

		foreach (AbstractLogic speaker in speakers)
		{
			if (speaker != null)
				speaker.HideLastSpeechBubble();
		}
		if (windowShown)
			commonGUI.CloseIntroDialogue();

		data.completed = true;
		if (data.handler != null)
			data.handler.Callback(data);
	}
}
