/*
 * Builds a registry that maps each numeric protocol code to one command object created by
 * reflection from a class name. Init walks a fixed table of protocol and class-name pairs.
 * CreateCommand instantiates each class from the running assembly, stamps it with its protocol and
 * stores it under the enum's integer value. Awake logs, keeps the object alive across scene loads
 * and then calls Init, so the dictionary is filled as soon as this object awakens.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class CommandManager : AbstractSingleton<CommandManager>
{
	/// <summary>
	/// Keyed by (int)PROTOCOL rather than by the enum itself, so any reader must cast the protocol
	/// the same way before looking it up. It holds one instance per protocol and stays empty until
	/// Init runs.
	/// </summary>
	public Dictionary<int, Command> commands = new Dictionary<int, Command>();
	public CommandManager(){}
	
	/// <summary>
	/// CreateInstance takes a full type name and is case-sensitive. Each name must therefore match,
	/// exactly, a class in this same assembly that has a parameterless constructor, with no
	/// namespace, since the names passed here carry none. A name with no matching type yields null,
	/// which is logged and skipped. A type that exists but is not a Command makes the cast throw
	/// instead of returning.
	/// </summary>
	private void CreateCommand(PROTOCOL protocol, string commandName)
	{
		int protocolID = (int)protocol;
		var command = (Command)Assembly.GetExecutingAssembly().CreateInstance(commandName);
		if (command == null) { Logger.Instance.LOG_ERROR("[CommandManager] "+protocolID+" : protocol to [" + commandName + " :] not found"); return;}
		// The first registration wins. If the protocol code is already present, the newly built
		// instance is dropped without a log. Calling Init a second time therefore leaves the
		// existing commands in place and only creates throwaway objects.
		if(!commands.ContainsKey(protocolID))
		{
			// SetProtocol runs only for the instance that is kept, so each stored command carries
			// the same protocol it is keyed under.
			command.SetProtocol(protocol);
			commands.Add(protocolID, command);
			Logger.Instance.DE_LOG("[CommandManager] added command {0} to {1}", protocolID, command.ToString());
		}
	}
	
	/// <summary>
	/// Each call pairs one protocol with the class that handles it. To add a message type, add the
	/// enum member and a matching call here, keeping the class name identical to the declared type
	/// name. Order only matters when two calls share a protocol; the earlier one is then kept and
	/// the later one silently ignored.
	/// </summary>
	public override void Init()
	{
		CreateCommand(PROTOCOL.VERSION, "VersionInfoCommand");
		CreateCommand(PROTOCOL.LOGIN, "LoginCommand");
		CreateCommand(PROTOCOL.CHAR_LOGIN, "PlayerLoginCommand");
		CreateCommand(PROTOCOL.CHAR_LIST, "PlayerListCommand");
		CreateCommand(PROTOCOL.CHAR_CREATE_FIRST, "PlayerCreateCommand");
		CreateCommand(PROTOCOL.CHAR_CREATE_CLASS, "PlayerCreateClassCommand");
		CreateCommand(PROTOCOL.CHAR_DELETE, "PlayerDeleteCommand");
		CreateCommand(PROTOCOL.ACCOUNT_INFO_CHANGE, "AccountInfoChangeCommand");
		CreateCommand(PROTOCOL.STAGE_START, "StageStartCommand");
		CreateCommand(PROTOCOL.STAGE_FINISH, "StageFinishCommand");
		CreateCommand(PROTOCOL.STAGE_REVIVAL, "StageRevivalCommand");
		CreateCommand(PROTOCOL.TICKET_CHARGE_ALL, "TicketChargeAllCommand");
		CreateCommand(PROTOCOL.LOBBY_AREA_STAGE_LIST, "LobbyAreaStageListCommand");
		CreateCommand(PROTOCOL.INVEN_EQUIP, "InvenEquipCommand");
		CreateCommand(PROTOCOL.INVEN_ITEM_SELL, "InvenItemSellCommand");
		CreateCommand(PROTOCOL.INVEN_REFRESH, "InvenRefreshCommand");
		CreateCommand(PROTOCOL.INVEN_WEAPON_ATTACH_PARTS, "InvenWeaponPartsCommand");
		CreateCommand(PROTOCOL.ITEM_ENCHANT_REQUEST, "ItemEnchantCommand");
		CreateCommand(PROTOCOL.SKILL_UPGRADE, "SkillUpgradeCommand");
		CreateCommand(PROTOCOL.SKILL_SLOT_CHANGE, "SkillSlotChangeCommand");
		CreateCommand(PROTOCOL.PARTNER_REFRESH_LIST, "PartnerRefreshListCommand");
		CreateCommand(PROTOCOL.PARTNER_TEAM, "PartnerTeamCommand");
		CreateCommand(PROTOCOL.PARTNER_ADD_SLOT, "PartnerAddSlotCommand");
		CreateCommand(PROTOCOL.POTION_ADD_SLOT, "PotionAddSlotCommand");
		CreateCommand(PROTOCOL.PARTNER_CHARGE_AP, "PartnerChargeAPCommand");
		CreateCommand(PROTOCOL.PARTNER_SKILL_TRANS, "PartnerSkillTransCommand");
		CreateCommand(PROTOCOL.PARTNER_EXPLORE, "PartnerExploreCommand");
		CreateCommand(PROTOCOL.PARTNER_SKILL_UPGRADE, "PartnerSkillUpgradeCommand");
		CreateCommand(PROTOCOL.PARTNER_GRADE_UPGRADE, "PartnerGradeUpgradeCommand");
		CreateCommand(PROTOCOL.PARTNER_TRANSFER_EXP, "PartnerTransferExpCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_INFO, "PlasmaFusionInfoCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_UPGRADE, "PlasmaFusionUpgradeCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_ITEM_MAKE, "PlasmaFusionItemMakeCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_PARTS_SMELT, "PlasmaFusionPartsSmeltCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_PARTS_SMELT_FINAL, "PlasmaFusionPartsSmeltFinalCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_ITEM_ANALYZE, "PlasmaFusionItemAnalyzeCommand");
		CreateCommand(PROTOCOL.PLASMAFUSION_ITEM_PROMOTE, "PlasmaFusionItemPromoteCommand");
		CreateCommand(PROTOCOL.RETENTION_FINISH, "RetentionFinishCommand");
		CreateCommand(PROTOCOL.FRIEND_LIST, "FriendListCommand");
		CreateCommand(PROTOCOL.FRIEND_REQUESTED_LIST, "FriendRequestedListCommand");
		CreateCommand(PROTOCOL.FRIEND_RECOMMEND_LIST, "FriendRecommendListCommand");
		CreateCommand(PROTOCOL.FRIEND_REQUEST_ADD, "FriendRequestAddCommand");
		CreateCommand(PROTOCOL.FRIEND_REQUEST_ACCEPT, "FriendRequestAcceptCommand");
		CreateCommand(PROTOCOL.FRIEND_REQUEST_DELETE, "FriendRequestDeleteCommand");
		CreateCommand(PROTOCOL.FRIEND_SEND_PRESENT, "FriendSendPresentCommand");
		CreateCommand(PROTOCOL.FRINED_FIND_CHARACTER, "FriendFindCharacterCommand");
		CreateCommand(PROTOCOL.FRIEND_VISIT_ROOM, "FriendVisitRoomCommand");
		CreateCommand(PROTOCOL.FRIEND_VISIT_PARTNER, "FriendVisitPartnerCommand");
		CreateCommand(PROTOCOL.FRIEND_VISIT_OPEN_GACHABOX, "FriendVisitOpenGachaBoxCommand");
		CreateCommand(PROTOCOL.FRIEND_CHARGE_PROMOTE_TIME, "FriendChargePromoteTimeCommand");
		CreateCommand(PROTOCOL.MAIL_GET_LIST, "MailGetListCommand");
		CreateCommand(PROTOCOL.MAIL_GET_ATTACHITEM, "MailGetAttachItemCommand");
		CreateCommand(PROTOCOL.SHOP_OPEN, "ShopOpenCommand");
		CreateCommand(PROTOCOL.SHOP_BUY_ITEM, "ShopBuyItemCommand");
		CreateCommand(PROTOCOL.SHOP_GACHA_REQUEST, "ShopGachaRequestCommand");
		CreateCommand(PROTOCOL.RENRELIA_PAYMENT_GEM, "RENRELIAPaymentGemCommand");
		CreateCommand(PROTOCOL.COUPON_REGISTER, "CouponRegisterCommand");
		CreateCommand(PROTOCOL.ACHIEVEMENT_LIST, "AchievementListCommand");
		CreateCommand(PROTOCOL.ACHIEVEMENT_PROGRESS, "AchievementProgressCommand");
		CreateCommand(PROTOCOL.ACHIEVEMENT_REWARD, "AchievementRewardCommand");
		CreateCommand(PROTOCOL.EVENT_ATTENDANCE, "EventAttendanceCommand");
		CreateCommand(PROTOCOL.EVENT_ACTIVE_LIST, "EventActiveListCommand");
		CreateCommand(PROTOCOL.NOTICE_LIST, "NoticeActiveListCommand");
		CreateCommand(PROTOCOL.TUTORIAL_REQUEST, "TutorialRequestCommand");
		CreateCommand(PROTOCOL.LANGUAGE_CHANGE, "LanguageChangeCommand");
		CreateCommand(PROTOCOL.PUSH_CHANGE, "PushChangeCommand");
		CreateCommand(PROTOCOL.CHAT_CHANGE_CHANNEL, "ChatChangeChannelCommand");
		CreateCommand(PROTOCOL.CHAT_MESSAGE, "ChatMessageCommand");
		CreateCommand(PROTOCOL.CHAT_WHISPER_RESULT, "ChatWhisperResultCommand");
		CreateCommand(PROTOCOL.LOBBY_PLAYER_INFO, "RequestPlayerInfoCommand");
		CreateCommand(PROTOCOL.LOBBY_PLAYER_PARTNER, "RequestPlayerPartnerCommand");
		CreateCommand(PROTOCOL.LOBBY_CHEAT_INFO, "LobbyCheatInfoCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_READY, "ArenaBattleReadyCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_START, "ArenaBattleStartCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_FINISH, "ArenaBattleFinishCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_RANKING, "ArenaBattleRankingCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_REWARD, "ArenaBattleRewardCommand");
		CreateCommand(PROTOCOL.ARENA_BATTLE_FIND_OPPONENT, "ArenaBattleFindOpponentCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_READY, "DungeonUnlimitedReadyCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_START, "DungeonUnlimitedStartCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_CHECK, "DungeonUnlimitedCheckCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_FINISH, "DungeonUnlimitedFinishCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_RANKING, "DungeonUnlimitedRankingCommand");
		CreateCommand(PROTOCOL.DUNGEON_UNLIMITED_REWARD, "DungeonUnlimitedRewardCommand");
		CreateCommand(PROTOCOL.CHECK_MISSION, "CheckMissionCommand");
		CreateCommand(PROTOCOL.ADMIN_MAKEITEM, "AdminItemMakeCommand");
	}
	
	void Awake()
	{
		Logger.Instance.DE_LOG("Start CommandManager");
		// Keeping the GameObject across scene changes preserves the filled dictionary, so the
		// commands are built once rather than again for each scene.
		DontDestroyOnLoad(gameObject);
		// Init runs after the object is marked persistent, so the registry is complete before
		// Awake returns.
		Init();
	}
}
