using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Maps each protocol ID to one shared handler instance, built once at startup.
/// </summary>
public class CommandManager : AbstractSingleton<CommandManager>
{
	/// <summary>
	/// Keyed by the integer value of PROTOCOL, so lookups must cast the enum the same way.
	/// </summary>
	public Dictionary<int, Command> commands = new Dictionary<int, Command>();
	public CommandManager(){}
	
	private void CreateCommand(PROTOCOL protocol, string commandName)
	{
		int protocolID = (int)protocol;
		// CreateInstance resolves the name only in this assembly and needs the namespace-qualified
		// name and a public parameterless constructor; a misspelt or moved class yields null here
		// rather than throwing.
		var command = (Command)Assembly.GetExecutingAssembly().CreateInstance(commandName);
		// A missing handler is logged and skipped, so that protocol stays absent from the lookup
		// and Init carries on with the rest.
		if (command == null) { Logger.Instance.LOG_ERROR("[CommandManager] "+protocolID+" : protocol to [" + commandName + " :] not found"); return;}
		// The first registration for an ID wins; a later call with the same protocol is silently
		// ignored, keeping the earlier handler.
		if(!commands.ContainsKey(protocolID))
		{
			commands.Add(protocolID, command);
			Logger.Instance.DE_LOG("[CommandManager] added command {0} to {1}", protocolID, command.ToString());
		}
	}
	
	public override void Init()
	{
		CreateCommand(PROTOCOL.DISCONNECTED, "Command_Disconnected");
		CreateCommand(PROTOCOL.ERROR, "Command_Error");
		CreateCommand(PROTOCOL.INIT, "Command_Init");
		CreateCommand(PROTOCOL.Validate, "Command_Validate");
		// Command_Error is registered as the catch-all handler; each call creates its own separate
		// instance.
		CreateCommand(PROTOCOL.UPDATE, "Command_Error");
		CreateCommand(PROTOCOL.WARNING, "Command_Error");
		CreateCommand(PROTOCOL.ALL, "Command_Error");
		CreateCommand(PROTOCOL.NEW_CHAT_MSG, "Command_ChatMessageReceived");
		CreateCommand(PROTOCOL.HANDSHAKE_SUCCESS, "Command_HandshakeSucccess");
		CreateCommand(PROTOCOL.UNKNOWN, "Command_Error");
		CreateCommand(PROTOCOL.MOVE, "Command_Error");
		CreateCommand(PROTOCOL.CHAT_MSG, "Command_ChatMessageReceived");
		CreateCommand(PROTOCOL.MOVE_TO, "Command_Error");
		CreateCommand(PROTOCOL.ATTACK, "Command_Error");
		CreateCommand(PROTOCOL.STOP, "Command_Error");
		CreateCommand(PROTOCOL.SUMMON, "Command_Error");
		CreateCommand(PROTOCOL.MOVED, "Command_Error");
		CreateCommand(PROTOCOL.ATTACKED, "Command_Error");
		CreateCommand(PROTOCOL.STOPPED, "Command_Error");
		CreateCommand(PROTOCOL.SUMMONED, "Command_Error");
		CreateCommand(PROTOCOL.CHANGE_LEVEL, "Command_Error");
		CreateCommand(PROTOCOL.WORLD_INFO, "Command_Error");
		CreateCommand(PROTOCOL.GAME_OBJECT_INFO, "Command_Error");
		CreateCommand(PROTOCOL.PLAYER_STATUS, "Command_Error");
		CreateCommand(PROTOCOL.DIE, "Command_Error");
		CreateCommand(PROTOCOL.FIGHT_SCREEN, "Command_Error");
		CreateCommand(PROTOCOL.SHARE, "Command_Error");
		CreateCommand(PROTOCOL.SHARED, "Command_Error");
		CreateCommand(PROTOCOL.INVENTORY, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_LEVEL_UP, "Command_Error");
		CreateCommand(PROTOCOL.TRY_INVENTORY_ADD_WEAR, "Command_Error");
		CreateCommand(PROTOCOL.TRY_INVENTORY_REM_WEAR, "Command_Error");
		CreateCommand(PROTOCOL.TRY_INVENTORY_ADD_WIELD, "Command_Error");
		CreateCommand(PROTOCOL.TRY_INVENTORY_REM_WIELD, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_DROP, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_FREE, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_SHARE, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_GET_WORLD_MAP, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_EQUIP, "Command_Error");
		CreateCommand(PROTOCOL.TRY_TO_SUMMON, "Command_Error");
		CreateCommand(PROTOCOL.SPELLS, "Command_Error");
		CreateCommand(PROTOCOL.PET_INFO, "Command_Error");
		CreateCommand(PROTOCOL.BUFFED, "Command_Error");
		CreateCommand(PROTOCOL.DEBUFFED, "Command_Error");
		CreateCommand(PROTOCOL.BUFF_END, "Command_Error");
		CreateCommand(PROTOCOL.DOT, "Command_Error");
		CreateCommand(PROTOCOL.HOT, "Command_Error");
	}
	
	void Awake()
	{
		Logger.Instance.DE_LOG("Start CommandManager");
		// Keeps the registry alive across scene loads so handlers are not rebuilt or lost.
		DontDestroyOnLoad(gameObject);
		Init();
	}
}
