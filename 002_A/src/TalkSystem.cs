using UnityEngine;
using System.Collections.Generic;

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
}
