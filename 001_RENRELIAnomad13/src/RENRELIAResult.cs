/*
 * Wraps an integer handle to a result object that lives on the side reached through
 * RENRELIAAndroidManager.CallStatic, and reads that object's domain, main code, detail code,
 * message and success flag on demand. Each getter calls a matching public static renrelia_result_*
 * bridge method, which passes the handle to the plugin by method name; the string values then go
 * through Util.GetSystemString before they are returned. The two nested classes hold the constants
 * that callers compare GetDomain and GetCode against. A few aliases give the game shorter names
 * for some of them. Read every value you need before calling Dispose, which hands the same handle
 * to the plugin controller for release.
 */
using System;
using EVDANO.Renrelia;
/// <summary>
/// An instance holds nothing but the handle and has no finalizer, so the handle is released only
/// when Dispose is called, for example at the end of a using block around the reads.
/// </summary>
public class RENRELIAResult : IDisposable
{
	/// <summary>
	/// The domain names are plain string constants. A GetDomain result matches one of them only if
	/// the plugin returns exactly the same upper-case text, because C# string equality compares
	/// character by character.
	/// </summary>
	public class RENRELIAResultDomain
	{
		public const string RENRELIA_RESULT_DOMAIN_HTTPMANAGER = "HTTPMANAGER";

		public const string RENRELIA_RESULT_DOMAIN_MFSCONNECTOR = "MFSCONNECTOR";

		public const string RENRELIA_RESULT_DOMAIN_BIPSERVICE = "BIPSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_ICONSERVICE = "ICONSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_NOTICESERVICE = "NOTICESERVICE";

		public const string RENRELIA_RESULT_DOMAIN_LAUNCHINGSERVICE = "LAUNCHINGSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_PHOTOSERVICE = "PHOTOSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_LOGINSERVICE = "LOGINSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_HSPSERVICE = "HSPSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_MASHUP = "MASHUP";

		public const string RENRELIA_RESULT_DOMAIN_WEBCLIENTSERVICE = "WEBCLIENTSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_CGPSERVICE = "CGPSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_PAYMENTSERVICE = "PAYMENTSERVICE";

		public const string RENRELIA_RESULT_DOMAIN_UILAUNCHER = "UILAUNCHER";

		public const string RENRELIA_RESULT_DOMAIN_ETC = "ETC";

		public const string RENRELIA_RESULT_DOMAIN_ITEMDELIVERY = "ITEMDELIVERY";

		public const string RENRELIA_RESULT_DOMAIN_COIN = "COIN";

		/// <summary>
		/// The public constructor creates an instance with no state. The constants are reached
		/// through the type name, so callers never need an instance of this class or of
		/// RENRELIAResultCode.
		/// </summary>
		public RENRELIAResultDomain()
		{
		}
	}

	/// <summary>
	/// Every code is a const int, so its value is copied into the calling code when that code
	/// compiles. Changing a number here affects another assembly only after that assembly is
	/// rebuilt.
	/// </summary>
	public class RENRELIAResultCode
	{
		/// <summary>
		/// Apart from the negative codes further down, 0 and 1 are the only values below 4097.
		/// Testing GetCode against SUCCESS and calling IsSuccess are two separate checks, because
		/// IsSuccess asks the plugin.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_SUCCESS = 0;

		public const int RENRELIA_RESULT_CODE_ERROR = 1;

		public const int RENRELIA_RESULT_CODE_CONNECTION_FAIL = 4097;

		/// <summary>
		/// This code, 4098, is a different number from RENRELIA_RESULT_CODE_TIME_OUT further down
		/// (-2130657279), so a check against one never matches the other.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_TIMEOUT = 4098;

		/// <summary>
		/// INVALID_PARAMETER (4099) and the later INVALID_ARGUMENT (-2130657280) are likewise
		/// separate values, so code that must handle both has to test both.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_INVALID_PARAMETER = 4099;

		public const int RENRELIA_RESULT_CODE_NOT_ENOUGH_MEMORY = 4100;

		public const int RENRELIA_RESULT_CODE_NOT_INITIALIZED = 4101;

		public const int RENRELIA_RESULT_CODE_IMAGE_ENCODING = 4102;

		public const int RENRELIA_RESULT_CODE_JSON_PARSING = 4103;

		public const int RENRELIA_RESULT_CODE_NOT_A_MAINTHREAD = 4104;

		public const int RENRELIA_RESULT_CODE_NOT_LOGIN = 4105;

		public const int RENRELIA_RESULT_CODE_NOT_SUPPORTED_FUNCTION = 4106;

		public const int RENRELIA_RESULT_CODE_DETECTED_CRACKING = 4107;

		public const int RENRELIA_RESULT_CODE_NETWORK_RESTORING = 4108;

		public const int RENRELIA_RESULT_CODE_UNSUPPORTED_SERVICE_DOMAIN = 4109;

		public const int RENRELIA_RESULT_CODE_UNKNOWN_ERROR = 61440;

		public const int RENRELIA_RESULT_CODE_INTERNAL_ERROR = 61441;

		/// <summary>
		/// This value is 61444, while RENRELIA_RESULT_CODE_INVALIDPHONENO in the SMS group is
		/// 196614. The two names look alike but never compare equal.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_INVALID_PHONENUMBER = 61444;

		public const int RENRELIA_RESULT_CODE_INVALID_NOTICE_URL = 61445;

		public const int RENRELIA_RESULT_CODE_INVALID_LAUNCHING_INFO = 61446;

		public const int RENRELIA_RESULT_CODE_NOT_INSTALLED_APP = 61447;

		/// <summary>
		/// The names from 8193 to 8206 form one unbroken run, one value per name in the order
		/// listed.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_GAMEINFO_FAIL = 8193;

		public const int RENRELIA_RESULT_CODE_CLIENT_VERSION_FAIL = 8194;

		public const int RENRELIA_RESULT_CODE_CLIENT_LATEST_VERSION_EXIST = 8195;

		public const int RENRELIA_RESULT_CODE_DRAMETOR_INSPECTION = 8196;

		public const int RENRELIA_RESULT_CODE_GAME_INSPECTION = 8197;

		public const int RENRELIA_RESULT_CODE_PLATFORM_INSPECTION = 8198;

		public const int RENRELIA_RESULT_CODE_BLOCKED_DEVICE = 8199;

		public const int RENRELIA_RESULT_CODE_NOT_USABLE_DEVICE = 8200;

		public const int RENRELIA_RESULT_CODE_RESOURCE_UPDATE_FAIL = 8201;

		public const int RENRELIA_RESULT_CODE_ADMIN_NOT_LOGINABLE = 8202;

		public const int RENRELIA_RESULT_CODE_ADMIN_NOT_PLAYABLE = 8203;

		public const int RENRELIA_RESULT_CODE_SERVICE_CLOSED = 8204;

		public const int RENRELIA_RESULT_CODE_INSPECTION_DETAIL_VIEW = 8205;

		public const int RENRELIA_RESULT_CODE_INSPECTION_CLOSE = 8206;

		public const int RENRELIA_RESULT_CODE_WAITING_LOGIN = 12289;

		public const int RENRELIA_RESULT_CODE_ALREADY_LOGIN = 12291;

		/// <summary>
		/// LOGIN_FAIL (16385) and USER_CANCELED (16389) are reused by the aliases at the end of the
		/// outer class, so renumbering either one here also changes CODE_NAVER_ERROR or
		/// CODE_CANCEL_IDMAP.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_LOGIN_FAIL = 16385;

		public const int RENRELIA_RESULT_CODE_USER_CANCELED = 16389;

		public const int RENRELIA_RESULT_CODE_NOT_FOUND_FILE = 20481;

		/// <summary>
		/// These values are negative as 32-bit ints. Any logging or storage that reads them as
		/// unsigned sees a different number; for example, -2130706430 read as unsigned is
		/// 2164260866. Compare them only with the signed value GetCode returns.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_EXIST_SNO = -2130706430;

		public const int RENRELIA_RESULT_CODE_CANNOT_FOUND_ACCOUNT = -2130706427;

		public const int RENRELIA_RESULT_CODE_ID_WAS_BANNED = -2130706426;

		public const int RENRELIA_RESULT_CODE_MAPPED_BY_OTHER_DEVICE = -2130706370;

		public const int RENRELIA_RESULT_CODE_ALREADY_MAPPED_ACCOUNT = -2130706329;

		public const int RENRELIA_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_SG = 2130706323;

		public const int RENRELIA_RESULT_CODE_PUNISHED_USER = -2130706321;

		public const int RENRELIA_RESULT_CODE_BACKGROUND_APP_EXIST = 2130702323;

		public const int RENRELIA_RESULT_CODE_INVALID_OAUTH_TICKET = 2130702320;

		public const int RENRELIA_RESULT_CODE_EXCEEDED_RESET_ACCOUNT = 2130702319;

		public const int RENRELIA_RESULT_CODE_NOT_EXIST_AUTH_DATA = -2130665472;

		public const int RENRELIA_RESULT_CODE_WRITE_AUTH_DATA_FAIL = -2130665471;

		public const int RENRELIA_RESULT_CODE_INVALID_USING_API = -2130661376;

		public const int RENRELIA_RESULT_CODE_INVALID_USING_LOGIN_API = -2130661375;

		public const int RENRELIA_RESULT_CODE_INVALID_ARGUMENT = -2130657280;

		public const int RENRELIA_RESULT_CODE_TIME_OUT = -2130657279;

		public const int RENRELIA_RESULT_CODE_INVALID_SYSTEM_INFO = -2130653184;

		public const int RENRELIA_RESULT_CODE_INVALID_NETWORK = -2130653183;

		/// <summary>
		/// Many of the groups from here down begin at a multiple of 65536 plus one: 65537, 131073,
		/// 196609, 262145 and so on. Within a group the values mostly rise by one per name.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_TICKETAUTH = 65537;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILE = 65538;

		public const int RENRELIA_RESULT_CODE_GETLOGINNOTICE = 65539;

		public const int RENRELIA_RESULT_CODE_PROCESSACHIEVE = 65540;

		public const int RENRELIA_RESULT_CODE_CHECKFIRSTENTER = 65541;

		public const int RENRELIA_RESULT_CODE_GETPROFILEFROMSVC = 65542;

		public const int RENRELIA_RESULT_CODE_UPDATEPRESENCE = 65543;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILERECENTPLAYEDGAME = 65544;

		public const int RENRELIA_RESULT_CODE_UPDATEPLAYEDGAME = 65545;

		/// <summary>
		/// ACCOUNT_TO_SNO is listed first but is one greater than SNO_TO_ACCOUNT (1310829 against
		/// 1310828). Compare these by name, not by their position in the list.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_ALREADY_MAPPED_ACCOUNT_TO_SNO = 1310829;

		public const int RENRELIA_RESULT_CODE_ALREADY_MAPPED_SNO_TO_ACCOUNT = 1310828;

		public const int RENRELIA_RESULT_CODE_LONGPHONENO = 131073;

		public const int RENRELIA_RESULT_CODE_INVALIDTODAYWORD = 131074;

		public const int RENRELIA_RESULT_CODE_GETSMSCERTNO = 131075;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILEOPTION = 131076;

		public const int RENRELIA_RESULT_CODE_UPSSETNICKNAME = 131077;

		public const int RENRELIA_RESULT_CODE_UPSSETPHONENO = 131078;

		public const int RENRELIA_RESULT_CODE_UPDATEPRESENCENICKNAME = 131079;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILENICKNAME = 131080;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILEME2DAYID = 131081;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILETODAYWORD = 131082;

		public const int RENRELIA_RESULT_CODE_UPDATEACHIEVE = 131083;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILEPHONENO = 131084;

		public const int RENRELIA_RESULT_CODE_UPDATEPRESENCESERVICENO = 131085;

		public const int RENRELIA_RESULT_CODE_LONGNICKNAME = 131086;

		public const int RENRELIA_RESULT_CODE_LONGTODAYWORD = 131087;

		public const int RENRELIA_RESULT_CODE_GETPRESENCE = 131088;

		public const int RENRELIA_RESULT_CODE_GETPROFILE = 131089;

		public const int RENRELIA_RESULT_CODE_GETGAMEINFOFORPROFILE = 131090;

		public const int RENRELIA_RESULT_CODE_GETRELATIONCODE = 131091;

		public const int RENRELIA_RESULT_CODE_GETGAMEBRIEFLIST = 131093;

		public const int RENRELIA_RESULT_CODE_GETGAMEDETAIL = 131094;

		public const int RENRELIA_RESULT_CODE_GETRECENTPLAYEDGAMEINFO = 131095;

		public const int RENRELIA_RESULT_CODE_GETGAMEUSERDATA = 131096;

		public const int RENRELIA_RESULT_CODE_SETGAMEUSERDATA = 131097;

		public const int RENRELIA_RESULT_CODE_UPDATEALLOWEDPHONEBOOK = 131098;

		public const int RENRELIA_RESULT_CODE_INVALIDNICKNAME = 131099;

		public const int RENRELIA_RESULT_CODE_GETPUNISHEDINFO = 131100;

		public const int RENRELIA_RESULT_CODE_REQMODIFYTODAYWORD = 131101;

		public const int RENRELIA_RESULT_CODE_REQGETUSERPROFILEBYHNO = 131102;

		public const int RENRELIA_RESULT_CODE_GSGETUSERPRESENCELIST = 131103;

		public const int RENRELIA_RESULT_CODE_GSSETUSERPRESENCELIST = 131104;

		public const int RENRELIA_RESULT_CODE_CHECKPHONENO = 131105;

		public const int RENRELIA_RESULT_CODE_REQMODIFYMOBILEPROFILE = 131106;

		public const int RENRELIA_RESULT_CODE_SETBIRTHDATE = 131107;

		public const int RENRELIA_RESULT_CODE_SETGENDER = 131108;

		public const int RENRELIA_RESULT_CODE_NOTIFYSYNCMEMBERINFO = 131109;

		public const int RENRELIA_RESULT_CODE_UPDATEPROFILEIDPID = 131110;

		public const int RENRELIA_RESULT_CODE_GETPHONENOLIST = 131111;

		public const int RENRELIA_RESULT_CODE_GETPLAYEDGAMELIST = 131112;

		public const int RENRELIA_RESULT_CODE_REQFINDPROFILEINFOBYMULTIHID = 131113;

		public const int RENRELIA_RESULT_CODE_REQFINDPROFILEINFOBYMULTISNO = 131114;

		public const int RENRELIA_RESULT_CODE_GETGAMEGENREINFO = 131115;

		public const int RENRELIA_RESULT_CODE_GETGAMENOTIFYADDRESS = 131116;

		public const int RENRELIA_RESULT_CODE_GETGAMEAPPSTOREURLS = 131117;

		public const int RENRELIA_RESULT_CODE_GETGAMEUSERLIST = 131118;

		public const int RENRELIA_RESULT_CODE_GETPLAYEDGAMELOG = 131119;

		public const int RENRELIA_RESULT_CODE_GETIDPIDONWHITELIST = 131120;

		public const int RENRELIA_RESULT_CODE_SETIDPID = 131121;

		public const int RENRELIA_RESULT_CODE_INVALIDMEMBERNO = 131122;

		public const int RENRELIA_RESULT_CODE_GETMYPROFILE = 131123;

		public const int RENRELIA_RESULT_CODE_GETCURRENTGAMENO = 131124;

		public const int RENRELIA_RESULT_CODE_GETPROFILEDETAIL = 131125;

		public const int RENRELIA_RESULT_CODE_GETPLAYEDGAMENOLIST = 131126;

		public const int RENRELIA_RESULT_CODE_SETIDPAUTHTICKET = 131127;

		public const int RENRELIA_RESULT_CODE_GETIDPAUTHTICKET = 131128;

		public const int RENRELIA_RESULT_CODE_GETREGISTEREDGAMERECOMMENDER = 131129;

		public const int RENRELIA_RESULT_CODE_GETREGISTERINGGAMERECOMMENDER = 131136;

		public const int RENRELIA_RESULT_CODE_CHECKGAMENOVALIDATION = 131137;

		public const int RENRELIA_RESULT_CODE_CHECKGAMERECOMMENDEREXISTENCE = 131138;

		public const int RENRELIA_RESULT_CODE_ALREADYGAMERECOMMENDEREXISTING = 131139;

		public const int RENRELIA_RESULT_CODE_SETGAMERECOMMENDER = 131140;

		public const int RENRELIA_RESULT_CODE_SENDREQADDFRIENDSFROMME2DAY = 131141;

		public const int RENRELIA_RESULT_CODE_SENDREQADDFRIENDSFROMTWITTER = 131142;

		public const int RENRELIA_RESULT_CODE_SENDREQADDFRIENDSFROMLINE = 131143;

		public const int RENRELIA_RESULT_CODE_GETPHOTOURLLIST = 131144;

		public const int RENRELIA_RESULT_CODE_GETLASTLOGINDEVICEKEYLIST = 131145;

		public const int RENRELIA_RESULT_CODE_INSERTSMSRECOMMEND = 196609;

		public const int RENRELIA_RESULT_CODE_SENDSMS = 196610;

		public const int RENRELIA_RESULT_CODE_UPDATESMSCERTNO = 196611;

		public const int RENRELIA_RESULT_CODE_MAXSMSRECOMMEND = 196612;

		public const int RENRELIA_RESULT_CODE_MAKESMSRECOMMENDMSG = 196613;

		public const int RENRELIA_RESULT_CODE_INVALIDPHONENO = 196614;

		public const int RENRELIA_RESULT_CODE_SENDRECOMMENDEMAIL = 196615;

		public const int RENRELIA_RESULT_CODE_SEARCHMEMBERWITHTYPE = 262145;

		public const int RENRELIA_RESULT_CODE_SEARCHFOLLOWERS = 262146;

		public const int RENRELIA_RESULT_CODE_SEARCHID = 262148;

		public const int RENRELIA_RESULT_CODE_SEARCHNICKNAME = 262149;

		public const int RENRELIA_RESULT_CODE_SEARCHNICKINLIST = 262150;

		public const int RENRELIA_RESULT_CODE_SEARCHNICKINFOLLOWERS = 262151;

		public const int RENRELIA_RESULT_CODE_INVALIDRELATIONTYPE = 262154;

		public const int RENRELIA_RESULT_CODE_INVALIDUSERCOUNT = 262155;

		public const int RENRELIA_RESULT_CODE_GETPROFILELIST = 262156;

		public const int RENRELIA_RESULT_CODE_GETPRESENCELIST = 262158;

		public const int RENRELIA_RESULT_CODE_DELETEMEMBERLIST = 262160;

		public const int RENRELIA_RESULT_CODE_CHECKIFISMEMBER = 262161;

		public const int RENRELIA_RESULT_CODE_MAXINRELATION = 262162;

		public const int RENRELIA_RESULT_CODE_NOADDINRELATION = 262163;

		public const int RENRELIA_RESULT_CODE_GETBRIEFPROFILELIST = 262164;

		public const int RENRELIA_RESULT_CODE_GETME2DAYIDONWHITELIST = 262165;

		public const int RENRELIA_RESULT_CODE_TOOMANYPARAMETERS = 262166;

		public const int RENRELIA_RESULT_CODE_GETONLINEUSERLISTNOTINRELATION = 262167;

		public const int RENRELIA_RESULT_CODE_GETRANKINGLISTNOTINRELATION = 262168;

		public const int RENRELIA_RESULT_CODE_SEARCHTOOLONGWORD = 262169;

		public const int RENRELIA_RESULT_CODE_GETRELATIONCOUNT = 262170;

		public const int RENRELIA_RESULT_CODE_CHECKUSERRELATION = 262171;

		public const int RENRELIA_RESULT_CODE_GETFRIENDINFOLIST = 262172;

		public const int RENRELIA_RESULT_CODE_GETGAMEWHITELIST = 262173;

		public const int RENRELIA_RESULT_CODE_GETMEMBERLISTCOUNT = 262174;

		public const int RENRELIA_RESULT_CODE_SENDGAMEMATEEVENT = 262175;

		public const int RENRELIA_RESULT_CODE_GETFORWARDRELATIONLIST = 262176;

		public const int RENRELIA_RESULT_CODE_GETBACKWARDRELATIONLIST = 262177;

		public const int RENRELIA_RESULT_CODE_GETPLAYEDGAMEFOLLOWERS = 262178;

		public const int RENRELIA_RESULT_CODE_GETLATESTLOGINUSERS = 262179;

		public const int RENRELIA_RESULT_CODE_EXCLUDEREQUESTERINFO = 262180;

		public const int RENRELIA_RESULT_CODE_EXCLUDEALREADYINRELATIONLIST = 262181;

		public const int RENRELIA_RESULT_CODE_EXCLUDEBLOCKERLIST = 262182;

		public const int RENRELIA_RESULT_CODE_EXCLUDEEXCEEDINGLIST = 262183;

		public const int RENRELIA_RESULT_CODE_GETLINEACCESSTOKEN = 262184;

		public const int RENRELIA_RESULT_CODE_GETLINEFRIENDLIST = 262185;

		public const int RENRELIA_RESULT_CODE_GETNORMALMSGLIST = 327681;

		public const int RENRELIA_RESULT_CODE_GETNOTIMSGLIST = 327682;

		public const int RENRELIA_RESULT_CODE_INVALIDMESSAGEKIND = 327683;

		public const int RENRELIA_RESULT_CODE_DELETENORMALRECENTMSG = 327684;

		public const int RENRELIA_RESULT_CODE_UPDATENORMALMSGDELETED = 327685;

		public const int RENRELIA_RESULT_CODE_INSERTMSGINBOX = 327686;

		public const int RENRELIA_RESULT_CODE_UPDATEMSGINRECENTBOX = 327687;

		public const int RENRELIA_RESULT_CODE_SENDSERVERPUSH = 327688;

		public const int RENRELIA_RESULT_CODE_GETNORMALMSGDETAILLIST = 327689;

		public const int RENRELIA_RESULT_CODE_GETNOTIMSGDETAILLIST = 327690;

		public const int RENRELIA_RESULT_CODE_UPDATEMSGREADLOG = 327691;

		public const int RENRELIA_RESULT_CODE_GETMSGREADLOG = 327692;

		public const int RENRELIA_RESULT_CODE_GETNEWMSGCOUNT = 327693;

		public const int RENRELIA_RESULT_CODE_GETNEWNOTICECOUNT = 327694;

		public const int RENRELIA_RESULT_CODE_BLOCKEDUSER = 327696;

		public const int RENRELIA_RESULT_CODE_BLACKLISTUSER = 327697;

		public const int RENRELIA_RESULT_CODE_LONGMSG = 327698;

		public const int RENRELIA_RESULT_CODE_GETSENTGAMEMAILS = 327699;

		public const int RENRELIA_RESULT_CODE_GETSENTGAMEMAILSTOTALCOUNT = 327700;

		public const int RENRELIA_RESULT_CODE_GETRECEIVEDGAMEMAILS = 327701;

		public const int RENRELIA_RESULT_CODE_GETRECEIVEDGAMEMAILSTOTALCOUNT = 327702;

		public const int RENRELIA_RESULT_CODE_DELETEGAMEMAIL = 327703;

		public const int RENRELIA_RESULT_CODE_GETGAMEMAILLIST = 327704;

		public const int RENRELIA_RESULT_CODE_GETGAMEMAILTOTALCOUNT = 327705;

		public const int RENRELIA_RESULT_CODE_MODIFYGAMEMAIL = 327712;

		public const int RENRELIA_RESULT_CODE_LONG_LINEAPPLINKMSG = 327713;

		public const int RENRELIA_RESULT_CODE_GETACHIEVEINFOLIST = 393217;

		public const int RENRELIA_RESULT_CODE_GETACHIEVETOTAL = 393220;

		public const int RENRELIA_RESULT_CODE_GETACHIEVEITEMLIST = 393221;

		public const int RENRELIA_RESULT_CODE_GETACHIEVETOTALOFALLGAME = 393222;

		public const int RENRELIA_RESULT_CODE_GETACHIEVETOTALLIST = 393223;

		public const int RENRELIA_RESULT_CODE_GETACHIEVETOTALLISTOFALLGAME = 393224;

		public const int RENRELIA_RESULT_CODE_SETRANKING = 458753;

		public const int RENRELIA_RESULT_CODE_GETRANKINGSCHEMALIST = 458754;

		public const int RENRELIA_RESULT_CODE_GETMAINRANKINGFORGAME = 458755;

		public const int RENRELIA_RESULT_CODE_GETRANKINGBYIDLIST = 458756;

		public const int RENRELIA_RESULT_CODE_GETRANKINGLIST = 458757;

		public const int RENRELIA_RESULT_CODE_GETGROUPRANKINGLIST = 458758;

		public const int RENRELIA_RESULT_CODE_GETRANKINGBYID = 458759;

		public const int RENRELIA_RESULT_CODE_GETRANKINGLISTONUSER = 458760;

		public const int RENRELIA_RESULT_CODE_GETDEFAULTRANKING = 458761;

		public const int RENRELIA_RESULT_CODE_GETFRIENDRANKINGLIST = 458762;

		public const int RENRELIA_RESULT_CODE_NORANKINGSCHEMA = 458763;

		public const int RENRELIA_RESULT_CODE_WRONGRANKINGINPUT = 458764;

		public const int RENRELIA_RESULT_CODE_GETRANKINGLISTNEARMEMBER = 458765;

		public const int RENRELIA_RESULT_CODE_GETRANKINGLISTBYRANKINGKEY = 458766;

		public const int RENRELIA_RESULT_CODE_GETFRIENDRANKINGLISTBYRANKINGKEY = 458768;

		public const int RENRELIA_RESULT_CODE_CREATEMATCH = 524289;

		public const int RENRELIA_RESULT_CODE_GETMATCH = 524290;

		public const int RENRELIA_RESULT_CODE_INSERTMATCHMEMBER = 524291;

		public const int RENRELIA_RESULT_CODE_FINDMATCH = 524292;

		public const int RENRELIA_RESULT_CODE_GETMATCHMEMBER = 524293;

		public const int RENRELIA_RESULT_CODE_SETMATCHMEMBER = 524294;

		public const int RENRELIA_RESULT_CODE_GETRELEASEDGAMECLIENTLIST = 589825;

		public const int RENRELIA_RESULT_CODE_GETSVCGAMECLIENTLIST = 589826;

		public const int RENRELIA_RESULT_CODE_GETGAMEINFOLIST = 589827;

		public const int RENRELIA_RESULT_CODE_GETGAMEINFOLISTBYGAMENO = 589828;

		public const int RENRELIA_RESULT_CODE_GETGAMECLIENTVERSION = 589829;

		public const int RENRELIA_RESULT_CODE_GETRELEASEDGAMELIST = 589830;

		public const int RENRELIA_RESULT_CODE_GETMARKETURLLIST = 589831;

		public const int RENRELIA_RESULT_CODE_GETHSPCONNECTION = 589832;

		public const int RENRELIA_RESULT_CODE_DELIVERITEM = 589833;

		public const int RENRELIA_RESULT_CODE_PUSHSYSTEM = 1048577;

		public const int RENRELIA_RESULT_CODE_PUSHLOADFAIL = 1048578;

		public const int RENRELIA_RESULT_CODE_PUSHREADFAIL = 1048579;

		public const int RENRELIA_RESULT_CODE_PUSHALLOCFAIL = 1048580;

		public const int RENRELIA_RESULT_CODE_PUSHDATABASE = 1048581;

		public const int RENRELIA_RESULT_CODE_PUSHSERVICEID = 1048582;

		public const int RENRELIA_RESULT_CODE_PUSHINVALIDVALUE = 1048583;

		public const int RENRELIA_RESULT_CODE_PUSHSENDINFONOTEXIST = 1048584;

		public const int RENRELIA_RESULT_CODE_SOCIALDUPLICATED = 1114113;

		public const int RENRELIA_RESULT_CODE_SOCIALINVALIDPROPOSAL = 1114114;

		public const int RENRELIA_RESULT_CODE_SOCIALINVALIDMSGID = 1179645;

		public const int RENRELIA_RESULT_CODE_SOCIALDB = 1179646;

		public const int RENRELIA_RESULT_CODE_SOCIALINTERNAL = 1179647;

		/// <summary>
		/// Each coin operation has its own range, and its UNKNOWN code is listed last but holds the
		/// lowest value. ADDCOIN_UNKNOWN is 1245200 and its specific codes run from 1245201 to
		/// 1245212. GETBALANCE uses 1245232 to 1245235, GETBALANCE2 uses 1245248 to 1245251, and
		/// COINHISTROY uses 1245264 to 1245267.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_TARGETMEMBERNO = 1245201;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ITEM = 1245202;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_NOT_ENOUGH_BALANCE = 1245203;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ITEMTYPECODE = 1245204;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ARGUMENT = 1245205;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_CHECKBLANCE = 1245206;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_CHECKSUM = 1245207;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_DUPLICATED_REQUEST = 1245208;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_REMOVE_FREECOIN_FAILED = 1245209;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_NOT_ENOUGH_COIN = 1245210;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_ADD_FREECOIN_FAILED = 1245211;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_COINTYPECODE = 1245212;

		public const int RENRELIA_RESULT_CODE_COIN_ADDCOIN_UNKNOWN = 1245200;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE_INVALID_TARGETMEMBERNO = 1245233;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE_INVALID_ARGUMENT = 1245234;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE_INVALID_COINTYPECODE = 1245235;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE_UNKNOWN = 1245232;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE2_INVALID_TARGETMEMBERNO = 1245249;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE2_INVALID_ARGUMENT = 1245250;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE2_INVALID_COINTYPECODE = 1245251;

		public const int RENRELIA_RESULT_CODE_COIN_GETBALANCE2_UNKNOWN = 1245248;

		public const int RENRELIA_RESULT_CODE_COIN_COINHISTROY_INVALID_TARGETMEMBERNO = 1245265;

		public const int RENRELIA_RESULT_CODE_COIN_COINHISTROY_INVALID_ARGUMENT = 1245266;

		public const int RENRELIA_RESULT_CODE_COIN_COINHISTROY_INVALID_COINTYPECODE = 1245267;

		public const int RENRELIA_RESULT_CODE_COIN_COINHISTROY_UNKNOWN = 1245264;

		/// <summary>
		/// The first four payment values repeat match codes. 524290 is also GETMATCH, 524292
		/// FINDMATCH, 524293 GETMATCHMEMBER and 524294 SETMATCHMEMBER. A switch that names both
		/// members of such a pair as case labels does not compile.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_PAYMENT_PRODUCT_REQUEST_INVALID_IDENTIFIER = 524290;

		public const int RENRELIA_RESULT_CODE_PAYMENT_NOT_LOGGED_IN = 524292;

		public const int RENRELIA_RESULT_CODE_PAYMENT_TRANSACTION_IS_NOT_FINISHED_YET = 524293;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_UNKNOWN = 524294;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_CLIENT_INVALID = 524295;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_PAYMENT_CANCELLED = 524296;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_INVALID = 524297;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_DEVICE_NOT_ALLOWED = 524298;

		public const int RENRELIA_RESULT_CODE_PAYMENT_CONFIRM_ORDER_FAIL = 524300;

		public const int RENRELIA_RESULT_CODE_PAYMENT_SK_TIMEOUT = 524301;

		public const int RENRELIA_RESULT_CODE_PAYMENT_USER_NOT_ALLOW_TO_PURCHASE = 524302;

		public const int RENRELIA_RESULT_CODE_PAYMENT_APPSTORE_PAYMENT_FAILED = 524303;

		public const int RENRELIA_RESULT_CODE_PAYMENT_APPSTORE_UNDER_MAINTENANCE = 524304;

		public const int RENRELIA_RESULT_CODE_PAYMENT_COM_MANDATOR_PARA = 655361;

		public const int RENRELIA_RESULT_CODE_PAYMENT_COM_CHECK_PRODUCT = 655362;

		public const int RENRELIA_RESULT_CODE_PAYMENT_COM_SELECT_TX = 655363;

		public const int RENRELIA_RESULT_CODE_PAYMENT_COM_UNEXPECTED = 655364;

		public const int RENRELIA_RESULT_CODE_PAYMENT_COM_DB = 655365;

		public const int RENRELIA_RESULT_CODE_PAYMENT_PRP_GATEWAY_ERROR = 655617;

		public const int RENRELIA_RESULT_CODE_PAYMENT_PRP_PARENT_AGREE = 655618;

		public const int RENRELIA_RESULT_CODE_PAYMENT_PRP_PAYMENT_AGREE = 655619;

		public const int RENRELIA_RESULT_CODE_PAYMENT_PRP_OVER_LIMIT = 655620;

		public const int RENRELIA_RESULT_CODE_PAYMENT_PRP_NETWORK = 655621;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_ABNOMAL_RECEIPT = 655873;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_NULLL_RECEIPT = 717314;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_VERIFY_PRODINFO = 655875;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_VERIFY_NETWORK = 717316;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_BILLING_NOTI = 717317;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_GIVEITEM = 717318;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_GIVEITEM_NETWORK = 717319;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_GIVEITEM_ETC = 717320;

		public const int RENRELIA_RESULT_CODE_PAYMENT_ITM_RETRY_LIMIT_END = 717567;

		/// <summary>
		/// The three CGP values equal GETRELEASEDGAMECLIENTLIST, GETSVCGAMECLIENTLIST and
		/// GETGAMEINFOLIST (589825 to 589827). An equality test with one name also succeeds for its
		/// twin.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_CGP_LAUNCHING_FAILED = 589825;

		public const int RENRELIA_RESULT_CODE_CGP_RENRELIA_LOG_IN_REQUIRED = 589826;

		public const int RENRELIA_RESULT_CODE_CGP_SERVER_RESPONSE_NOT_PROPERLY = 589827;

		public const int RENRELIA_RESULT_CODE_ME2DAY_GETAUTHURLFAILED = 268500993;

		public const int RENRELIA_RESULT_CODE_ME2DAY_GETFULLAUTHTOKENFAILED = 268500994;

		public const int RENRELIA_RESULT_CODE_ME2DAY_GETFRIENDSFAILED = 268500995;

		public const int RENRELIA_RESULT_CODE_ME2DAY_GETPROFILEFAILED = 268500996;

		public const int RENRELIA_RESULT_CODE_ME2DAY_CREATEPOSTFAILED = 268500997;

		/// <summary>
		/// This value is the same as ME2DAY_CREATEPOSTFAILED (268500997), so a comparison with
		/// either name also matches the other.
		/// </summary>
		public const int RENRELIA_RESULT_CODE_UILAUNCHER_ = 268500997;

		// Names the game compares login and mapping results with.
		public const int NETWORK_ERROR = RENRELIA_RESULT_CODE_CONNECTION_FAIL;
		public const int TIMEOUT = RENRELIA_RESULT_CODE_TIMEOUT;
		/// <summary>
		/// SERVER_ERROR follows INTERNAL_ERROR (61441). It does not cover
		/// RENRELIA_RESULT_CODE_ERROR (1) or UNKNOWN_ERROR (61440).
		/// </summary>
		public const int SERVER_ERROR = RENRELIA_RESULT_CODE_INTERNAL_ERROR;
		/// <summary>
		/// This alias follows the negative ALREADY_MAPPED_ACCOUNT value (-2130706329) only. The
		/// positive _SG code and the two SNO mapping codes need their own checks.
		/// </summary>
		public const int ALREADY_MAPPED_MEMBER = RENRELIA_RESULT_CODE_ALREADY_MAPPED_ACCOUNT;

		public RENRELIAResultCode()
		{
		}
	}

	/// <summary>
	/// The handle every call forwards. Only the constructor assigns it, so one instance always
	/// refers to the same plugin object, including after Dispose.
	/// </summary>
	private int resultNum;

	/// <summary>
	/// Stores the number without contacting the plugin, so building a wrapper does not by itself
	/// show that the handle refers to anything.
	/// </summary>
	public RENRELIAResult(int resultNum)
	{
		this.resultNum = resultNum;
	}

	/// <summary>
	/// This is the only method that goes through RENRELIAUnityPluginController instead of
	/// RENRELIAAndroidManager. The field keeps its value afterwards, so later getters would still
	/// forward the released number.
	/// </summary>
	public void Dispose()
	{
		RENRELIAUnityPluginController.renrelia_global_releaseObject(this.resultNum);
	}

	/// <summary>
	/// Because this overrides object.ToString, string interpolation and log output of a result ask
	/// the plugin for its text instead of printing the type name.
	/// </summary>
	public override string ToString()
	{
		string result = Util.GetSystemString(RENRELIAResult.renrelia_result_toString(this.resultNum));
		return result;
	}

	/// <summary>
	/// Returns the domain string, which is one of the RENRELIAResultDomain values when the Java side
	/// reports a known domain.
	/// </summary>
	public string GetDomain()
	{
		// Returns whatever text the plugin sends. Nothing here maps it or checks it against
		// RENRELIAResultDomain, so an unlisted domain passes through unchanged.
		string result = Util.GetSystemString(RENRELIAResult.renrelia_result_getDomain(this.resultNum));
		return result;
	}

	/// <summary>
	/// Returns the main code. Compare it against RENRELIAResultCode constants, keeping in mind that some
	/// numbers are shared between blocks.
	/// </summary>
	public int GetCode()
	{
		// Example: a GetCode of 589825 equals both RENRELIA_RESULT_CODE_GETRELEASEDGAMECLIENTLIST
		// and RENRELIA_RESULT_CODE_CGP_LAUNCHING_FAILED. GetDomain is the other value this class
		// exposes for telling such results apart.
		int result = RENRELIAResult.renrelia_result_getCode(this.resultNum);
		return result;
	}

	/// <summary>
	/// Reads a second integer from the same result object, separate from GetCode.
	/// DETAIL_CODE_PLATFORM_ERROR at the end of the class is named for comparison with this value.
	/// </summary>
	public int GetDetailCode()
	{
		int result = RENRELIAResult.renrelia_result_getDetailCode(this.resultNum);
		return result;
	}

	/// <summary>
	/// The text comes from the bridge call renrelia_result_getMessage, so the public name and the
	/// plugin method name differ. Search for getMessage when tracing where it comes from.
	/// </summary>
	public string GetDetail()
	{
		string result = Util.GetSystemString(RENRELIAResult.renrelia_result_getMessage(this.resultNum));
		return result;
	}

	/// <summary>
	/// Success is decided on the Java side. This does not check GetCode against
	/// RENRELIA_RESULT_CODE_SUCCESS.
	/// </summary>
	public bool IsSuccess()
	{
		return RENRELIAResult.renrelia_result_isSuccess(this.resultNum);
	}

	/// <summary>
	/// The method returns nothing, so the URL reaches the caller only through the callback's
	/// OnResultPageURLReceive.
	/// </summary>
	public void RequestResultPageURL(RENRELIAResult.RENRELIARequestResultPageURLCB callback)
	{
		RENRELIALog.Debug("Request result page URL", null, null);
		// The callback is registered first because the int that RegisterCallback returns is what
		// gets sent along with the request. It is the only link the request carries back to that
		// callback object.
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		RENRELIAResult.renrelia_result_requestResultPageURL(this.resultNum, handlerNum);
	}

	/// <summary>
	/// Each bridge method passes its own name as the plugin method name, with the handle boxed into
	/// a one-element object array. The type argument to CallStatic decides whether a string, an int
	/// or a bool is expected back.
	/// </summary>
	public static string renrelia_result_toString(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_result_toString", new object[]
		{
			resultNum
		});
	}

	public static string renrelia_result_getDomain(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_result_getDomain", new object[]
		{
			resultNum
		});
	}

	public static int renrelia_result_getCode(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_result_getCode", new object[]
		{
			resultNum
		});
	}

	public static int renrelia_result_getDetailCode(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<int>("renrelia_result_getDetailCode", new object[]
		{
			resultNum
		});
	}

	public static string renrelia_result_getMessage(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<string>("renrelia_result_getMessage", new object[]
		{
			resultNum
		});
	}

	/// <summary>
	/// The bool is returned exactly as the plugin sends it. This is the whole basis of IsSuccess.
	/// </summary>
	public static bool renrelia_result_isSuccess(int resultNum)
	{
		return RENRELIAAndroidManager.CallStatic<bool>("renrelia_result_isSuccess", new object[]
		{
			resultNum
		});
	}

	/// <summary>
	/// This is the only bridge call with two arguments and no return value. The array order,
	/// resultNum then handlerNum, is the order the plugin method receives them in.
	/// </summary>
	public static void renrelia_result_requestResultPageURL(int resultNum, int handlerNum)
	{
		RENRELIAAndroidManager.CallStatic("renrelia_result_requestResultPageURL", new object[]
		{
			resultNum,
			handlerNum
		});
	}

	/// <summary>
	/// The caller implements this and passes it to RequestResultPageURL, which hands the object to
	/// RENRELIACallbackHandler.RegisterCallback.
	/// </summary>
	public interface RENRELIARequestResultPageURLCB
	{
		/// <summary>
		/// Receives the page URL together with an RENRELIAResult that describes the outcome of the URL
		/// request itself. Check that result before using the URL.
		/// </summary>
		void OnResultPageURLReceive(string url, RENRELIAResult result);
	}

	// Codes the Naver sample screen tells apart: a failed Naver login, its platform detail, and a canceled mapping.
	public const int CODE_NAVER_ERROR = RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL;
	/// <summary>
	/// Compare this with GetDetailCode rather than GetCode. Its value is 1, which as a main code
	/// would be RENRELIA_RESULT_CODE_ERROR.
	/// </summary>
	public const int DETAIL_CODE_PLATFORM_ERROR = RENRELIAResultCode.RENRELIA_RESULT_CODE_ERROR;
	/// <summary>
	/// This alias equals USER_CANCELED (16389). It is declared on the outer class, so callers use
	/// RENRELIAResult.CODE_CANCEL_IDMAP, not RENRELIAResultCode.
	/// </summary>
	public const int CODE_CANCEL_IDMAP = RENRELIAResultCode.RENRELIA_RESULT_CODE_USER_CANCELED;
}
