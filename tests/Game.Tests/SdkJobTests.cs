/*
 * Runs the SDK against a simulated platform service by driving the engine loop. Each test resets
 * everything with Sdk.Start, makes SDK calls, and pumps frames with Sdk.Reply so the queued
 * answers arrive. It then checks what the callbacks received through a Calls recorder. Calls
 * implements every callback interface and keeps only the latest arguments under each callback
 * name, so a later answer hides an earlier one of the same name. The engine loop, the platform
 * service and the SDK singleton are all static, so every test class joins the "Engine" collection,
 * and xUnit never runs two of these tests at once.
 */
using System;
using System.Collections.Generic;
using com.drametor.renrelia.unityPlugin;
using EVDANO.Renrelia;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tests that run the engine loop: one at a time.</summary>
    [CollectionDefinition("Engine")]
    public class EngineCollection { }

    /// <summary>A fresh player with the SDK's plugin controller, and a fresh platform service.</summary>
    static class Sdk
    {
        /// <summary>
        /// The order matters. The loop is reset first, then Fresh clears the service and the SDK
        /// singleton, then the plugin controller's game object is created, and only then is a new
        /// SDK instance made. The game object's name is the value the first test compares against
        /// RENRELIAUnityPlugin.ObjectName.
        /// </summary>
        public static void Start()
        {
            EngineLoop.Reset();
            Fresh();
            new GameObject("RENRELIAUnityPlugin").AddComponent<RENRELIAUnityPluginController>();
            RENRELIACore.CreateInstance();
        }

        /// <summary>A fresh platform service and no SDK instance yet, as in a new process.</summary>
        public static void Fresh()
        {
            RENRELIAUnityPluginActivity.Reset();
            // Reflection sets the private static instance field to null, so the next
            // CreateInstance starts from nothing. If that field were renamed or made non-static,
            // GetField would return null and the SetValue call would throw NullReferenceException.
            typeof(RENRELIACore).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Two frames are the budget every test allows for an answer to come back. Several requests
        /// issued before one Reply are all expected to be answered within those frames.
        /// </summary>
        public static void Reply() { EngineLoop.RunFrames(2); }

        /// <summary>
        /// Uses its own throwaway Calls, so the login callbacks never show up in the recorder a
        /// test inspects afterwards.
        /// </summary>
        public static void LogIn()
        {
            RENRELIACore.GetInstance().Login(false, new Calls());
            Reply();
        }
    }

    /// <summary>Records what each SDK callback was called with.</summary>
    class Calls : RENRELIACore.RENRELIALoginCB, RENRELIACore.RENRELIALogoutCB, RENRELIACore.RENRELIAReMappingAndMemberNoCB,
        RENRELIACore.RENRELIAAfterMappingToAccountListener, RENRELIACore.RENRELIARequestServerUTCCB,
        RENRELIAServiceProperties.RENRELIALoadServicePropertiesCB, RENRELIAPayment.RENRELIAPurchaseCB,
        RENRELIAPayment.RENRELIAProductInfosCB, RENRELIAPayment.RENRELIAGoogleProductInfoCB,
        RENRELIAItemDelivery.RENRELIARequestItemDeliveryCB, RENRELIACoinJp.RENRELIACoinCB, RENRELIACoinJp.RENRELIAQueryUseCoinHistoryCB,
        RENRELIAProfile.RENRELIALoadProfilesCB, RENRELIAProfile.RENRELIALoadDetailedProfileCB, RENRELIAMyProfile.RENRELIALoadMyProfileCB,
        RENRELIAMyProfile.RENRELIAConfirmToExposeOnlineCB, RENRELIASocial.RENRELIALoadFriendsCB,
        RENRELIASocial.RENRELIAQueryRENRELIAMemberNosCB, RENRELIASocial.RENRELIAQueryIdpIdsCB, RENRELIAFacebook.RENRELIAFacebookUploadScreenShotByUICB,
        RENRELIAGameMail.RENRELIASendGameMailCB, RENRELIAGameMail.RENRELIALoadGameMailsForPageCB, RENRELIARanking.RENRELIAReportRankingCB,
        RENRELIARanking.RENRELIALoadRankingCB, RENRELIARanking.RENRELIAQueryScoresByScopeCB, RENRELIAUiLauncher.RENRELIAUiEventListener,
        RENRELIAUtil.RENRELIAAlertViewWithToastTermsCB, RENRELIAMessage.RENRELIASendPacketCB, RENRELIAMessage.RENRELIAReceivePacketListener,
        RENRELIASocial.RENRELIAFollowMembersCB
    {
        /// <summary>
        /// Every callback name in arrival order, duplicates kept. Tests that compare exact
        /// sequences read this list.
        /// </summary>
        public readonly List<string> Names = new List<string>();
        /// <summary>
        /// Keyed by callback name and overwritten on each call, so it always holds the newest
        /// arguments. Two calls to the same callback keep only the second.
        /// </summary>
        public readonly Dictionary<string, object[]> Args = new Dictionary<string, object[]>();

        /// <summary>
        /// Each callback method below forwards here with its name and arguments. The argument order
        /// is the index Arg reads.
        /// </summary>
        void Got(string name, params object[] args)
        {
            Names.Add(name);
            Args[name] = args;
        }

        /// <summary>
        /// Throws KeyNotFoundException if the callback never fired, IndexOutOfRangeException for a
        /// bad index, and InvalidCastException if T does not match the recorded argument.
        /// </summary>
        public T Arg<T>(string name, int index) { return (T)Args[name][index]; }

        public void OnLogin(RENRELIAResult result, bool isPlayable) { Got("OnLogin", result, isPlayable); }
        public void OnLogout(RENRELIAResult result) { Got("OnLogout", result); }
        public void OnIdpIDMap(RENRELIAResult result, long prevMemberNo) { Got("OnIdpIDMap", result, prevMemberNo); }
        public void OnAfterMappingToAccount() { Got("OnAfterMappingToAccount"); }
        public void OnServerUTCReceive(DateTime serverTime, RENRELIAResult result) { Got("OnServerUTCReceive", serverTime, result); }
        public void OnServicePropertiesLoad(RENRELIAResult result) { Got("OnServicePropertiesLoad", result); }
        public void OnPurchase(RENRELIAResult result) { Got("OnPurchase", result); }
        public void onProductInfos(List<RENRELIAPaymentProductInfo> productInfos, RENRELIAResult result) { Got("onProductInfos", productInfos, result); }
        /// <summary>
        /// This overload has the same name as the one above, so it records under a different key.
        /// Otherwise its list would overwrite the platform product answer.
        /// </summary>
        public void onProductInfos(List<GoogleProductInfo> googleProductInfoList) { Got("onGoogleProductInfos", googleProductInfoList); }
        public void OnRequestItemDelivery(RENRELIAResult result, long transactionId, List<RENRELIAItemDelivery.RENRELIAItemInfo> itemInfoList, string receipt) { Got("OnRequestItemDelivery", result, transactionId, itemInfoList, receipt); }
        public void onCoin(RENRELIACoinData returnData, RENRELIAResult result) { Got("onCoin", returnData, result); }
        /// <summary>
        /// The reserved string is not recorded, so index 1 here is the result, not the string.
        /// </summary>
        public void onQueryUseCoinHistory(List<RENRELIAUseCoinHistory> useCoinHistoryList, string reserved, RENRELIAResult result) { Got("onQueryUseCoinHistory", useCoinHistoryList, result); }
        public void OnProfilesLoad(List<RENRELIAProfile> profiles, RENRELIAResult result) { Got("OnProfilesLoad", profiles, result); }
        public void OnDetailedProfileLoad(RENRELIADetailedProfile detailedProfile, RENRELIAResult result) { Got("OnDetailedProfileLoad", detailedProfile, result); }
        public void OnMyProfileLoad(RENRELIAMyProfile myProfile, RENRELIAResult result) { Got("OnMyProfileLoad", myProfile, result); }
        public void OnConfirm(RENRELIAResult result) { Got("OnConfirm", result); }
        public void onCompletion(List<SocialFriendProfile> friendProfileList, RENRELIAResult result) { Got("onCompletion", friendProfileList, result); }
        public void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoMap, RENRELIAResult result) { Got("onRENRELIAMemberNosReceive", memberNoMap, result); }
        public void onOauthIDsReceive(Dictionary<long, string> oauthIDMap, RENRELIAResult result) { Got("onOauthIDsReceive", oauthIDMap, result); }
        public void OnImageUpload(RENRELIAResult result) { Got("OnImageUpload", result); }
        public void OnGameMailSend(RENRELIAGameMail sentMail, RENRELIAResult result) { Got("OnGameMailSend", sentMail, result); }
        public void OnGameMailsLoad(List<RENRELIAGameMail> mails, int totalCount, RENRELIAResult result) { Got("OnGameMailsLoad", mails, totalCount, result); }
        public void OnRankingReport(RENRELIAResult result) { Got("OnRankingReport", result); }
        public void OnRankingLoad(RENRELIARanking ranking, RENRELIAResult result) { Got("OnRankingLoad", ranking, result); }
        public void OnScoresReceive(RENRELIAScore myScore, List<RENRELIAScore> scores, RENRELIAResult result) { Got("OnScoresReceive", myScore, scores, result); }
        public void OnShow() { Got("OnShow"); }
        public void OnHide() { Got("OnHide"); }
        public void OnClose() { Got("OnClose"); }
        public void onCheckResult(bool agreeTrueFalse) { Got("onCheckResult", agreeTrueFalse); }
        public void OnPacketSend(RENRELIAResult result) { Got("OnPacketSend", result); }
        /// <summary>
        /// The payload is argument index 3, after game number, type and sender.
        /// </summary>
        public void OnPacketReceive(int gameNo, int type, long senderMemberNo, byte[] data) { Got("OnPacketReceive", gameNo, type, senderMemberNo, data); }
        public void OnMembersFollow(List<long> memberNos, RENRELIAResult result) { Got("OnMembersFollow", memberNos, result); }
    }

    /// <summary>
    /// Shares the "Engine" collection with the other test class, so neither runs alongside the
    /// other while static state is reset.
    /// </summary>
    [Collection("Engine")]
    public class SdkJobTests
    {
        [Fact]
        public void LoginAnswersWithAMemberNumberAndLogoutEndsTheSession()
        {
            Sdk.Start();
            Assert.Equal("RENRELIAUnityPlugin", RENRELIAUnityPlugin.ObjectName);
            Calls calls = new Calls();
            // Sdk.LogIn is not used here, so this test's own recorder sees OnLogin.
            RENRELIACore.GetInstance().Login(false, calls);
            Sdk.Reply();

            Assert.True(calls.Arg<RENRELIAResult>("OnLogin", 0).IsSuccess());
            Assert.True(calls.Arg<bool>("OnLogin", 1));
            Assert.True(RENRELIACore.IsLoggedIn);
            // After login the member number is the device member number the simulated service
            // hands out.
            Assert.Equal(RENRELIAUnityPluginActivity.DeviceMemberNo, RENRELIACore.GetInstance().GetMemberNo());
            Assert.Equal(RENRELIACore.RENRELIAState.RENRELIA_STATE_ONLINE, RENRELIACore.GetInstance().GetState());
            Assert.NotEmpty(RENRELIACore.GetInstance().GetTicket());

            // Logout reuses the same recorder. OnLogout is recorded next to the earlier OnLogin.
            RENRELIACore.GetInstance().Logout(calls);
            Sdk.Reply();
            Assert.True(calls.Arg<RENRELIAResult>("OnLogout", 0).IsSuccess());
            Assert.False(RENRELIACore.IsLoggedIn);
            // After logout the member number reads back as 0 and the login flag is down.
            Assert.Equal(0, RENRELIACore.GetInstance().GetMemberNo());
        }

        [Fact]
        public void AFailedLoginLeavesTheFlagDown()
        {
            Sdk.Start();
            // Start never touches IsLoggedIn, so an earlier test may have left it up. It is
            // lowered here so the final assertion shows the failed login did not raise it.
            RENRELIACore.IsLoggedIn = false;
            // Makes the next platform answer fail with this code instead of succeeding.
            RENRELIAUnityPluginActivity.FailNext(RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL);
            Calls calls = new Calls();
            RENRELIACore.GetInstance().Login(RENRELIACore.HSPOAuthProviderType.Facebook, calls);
            Sdk.Reply();

            Assert.Equal(RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_LOGIN_FAIL, calls.Arg<RENRELIAResult>("OnLogin", 0).GetCode());
            Assert.False(RENRELIACore.IsLoggedIn);
        }

        [Fact]
        public void MappingAnAccountTellsThePreviousMemberAndTheListeners()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            RENRELIACore.GetInstance().AddAfterMappingToAccountListener(calls);
            // Three requests go out before a single Reply. The mapping answer, the listener notice
            // and the server time must all arrive within those two frames.
            RENRELIACore.GetInstance().RequestMappingToAccount(RENRELIACore.RENRELIAMappingType.FACEBOOK, true, calls);
            RENRELIACore.GetInstance().RequestServerUTC(calls);
            Sdk.Reply();
            // The listener is removed only after Reply, once the after-mapping notice has been
            // recorded.
            RENRELIACore.GetInstance().RemoveAfterMappingToAccountListener(calls);

            // Argument index 1 of OnIdpIDMap is the member number held before mapping, which is
            // the device member from the login.
            Assert.Equal(RENRELIAUnityPluginActivity.DeviceMemberNo, calls.Arg<long>("OnIdpIDMap", 1));
            Assert.Contains("OnAfterMappingToAccount", calls.Names);
            Assert.Equal(RENRELIACore.RENRELIALoginType.FACEBOOK, RENRELIACore.GetInstance().GetLoginType());
            // The server time counts as correct if it is within one minute of the local UTC clock.
            Assert.True((DateTime.UtcNow - calls.Arg<DateTime>("OnServerUTCReceive", 0)).TotalMinutes < 1);
        }

        [Fact]
        public void ServicePropertiesNameTheGameServerAndSettingsReadBack()
        {
            Sdk.Start();
            Calls calls = new Calls();
            RENRELIAServiceProperties properties = RENRELIACore.GetInstance().GetServiceProperties();
            properties.LoadServiceProperties(calls);
            Sdk.Reply();

            Assert.True(calls.Arg<RENRELIAResult>("OnServicePropertiesLoad", 0).IsSuccess());
            Assert.Equal(RENRELIAServiceProperties.RENRELIALaunchingState.RUNNING, properties.GetLaunchingState());
            // The server address is checked only for containing the loopback host, not for an
            // exact value.
            Assert.Contains("127.0.0.1", properties.GetServerAddress(RENRELIAServiceProperties.RENRELIAServerName.GAME_WORLD));
            Assert.EndsWith("privacyUrl", properties.GetWebURL(RENRELIAServiceProperties.RENRELIAWebName.PrivacyTerms));
            // These are plain static settings. The test only checks that each value reads back as
            // it was written.
            RENRELIAConfiguration.MarketCode = "ON";
            RENRELIAConfiguration.LaunchingZone = RENRELIALaunchingZoneType.REAL_JP;
            Assert.Equal("ON", RENRELIAConfiguration.MarketCode);
            Assert.Equal(RENRELIALaunchingZoneType.REAL_JP, RENRELIAConfiguration.LaunchingZone);
        }

        [Fact]
        public void APurchaseIsUnpaidUnlessPaidAndAPaidOneIsDeliveredOnce()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            // Purchase returns true when the request is accepted. The service answers
            // USER_CANCELED unless PayPurchases is set.
            Assert.True(RENRELIAPayment.Purchase("gem_100", calls));
            Sdk.Reply();
            Assert.Equal(RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_USER_CANCELED, calls.Arg<RENRELIAResult>("OnPurchase", 0).GetCode());

            // With PayPurchases on, the same product now succeeds and becomes waiting for
            // delivery.
            RENRELIAUnityPluginActivity.PayPurchases = true;
            RENRELIAPayment.Purchase("gem_100", calls);
            Sdk.Reply();
            Assert.True(calls.Arg<RENRELIAResult>("OnPurchase", 0).IsSuccess());

            RENRELIAItemDelivery.RequestItemDelivery(calls);
            Sdk.Reply();
            // OnRequestItemDelivery records the result, transaction id, item list and receipt at
            // indexes 0 to 3.
            long transactionId = calls.Arg<long>("OnRequestItemDelivery", 1);
            RENRELIAItemDelivery.RENRELIAItemInfo item = Assert.Single(calls.Arg<List<RENRELIAItemDelivery.RENRELIAItemInfo>>("OnRequestItemDelivery", 2));
            Assert.Equal("gem_100", item.GetItemId());
            Assert.Equal(1, item.GetQuantity());
            Assert.Equal("GG", item.GetStoreId());
            // The receipt text contains the item's sequence number, which ties the receipt to this
            // item.
            Assert.Contains(item.GetItemSequence().ToString(), calls.Arg<string>("OnRequestItemDelivery", 3));

            // Finishing with the transaction id and the item's sequence marks it delivered. The
            // next delivery request returns an empty list, so a paid item is handed over only
            // once.
            Assert.True(RENRELIAItemDelivery.FinishItemDelivery(transactionId, new List<long> { item.GetItemSequence() }));
            RENRELIAItemDelivery.RequestItemDelivery(calls);
            Sdk.Reply();
            Assert.Empty(calls.Arg<List<RENRELIAItemDelivery.RENRELIAItemInfo>>("OnRequestItemDelivery", 2));
        }

        [Fact]
        public void ProductPricesComeFromThePlatformAndTheStore()
        {
            Sdk.Start();
            // Seeds the simulated catalog with one product and its price before any price is asked
            // for.
            RENRELIAUnityPluginActivity.AddProduct("gem_100", "100 gems", 0.99, "USD");
            Calls calls = new Calls();
            RENRELIAPayment.requestProductInfos(calls);
            Sdk.Reply();
            RENRELIAPaymentProductInfo info = Assert.Single(calls.Arg<List<RENRELIAPaymentProductInfo>>("onProductInfos", 0));
            Assert.Equal("gem_100", info.GetProductID());
            Assert.Equal(0.99, info.GetPrice());
            Assert.Equal("gem_100", Assert.Single(info.GetItemInfoList()).GetItemID());

            // "unknown" is not in the catalog. The single answer shows unknown ids are left out
            // rather than answered with an empty entry.
            RENRELIAPayment.requestGoogleIabProductInfos(new List<string> { info.GetProductID(), "unknown" }, calls);
            Sdk.Reply();
            GoogleProductInfo price = Assert.Single(calls.Arg<List<GoogleProductInfo>>("onGoogleProductInfos", 0));
            // The store price comes back as text, so 0.99 is compared as the string "0.99".
            Assert.Equal("0.99", price.mPrice);
        }

        [Fact]
        public void CoinsChargedThenUsedShowInTheUseHistory()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            // Charges 100 coins. With no earlier coins, the charged balance after the answer is
            // 100.
            RENRELIACoinJp.RequestChargeCoin(new RENRELIAChargeCoinData { chnl = "GG", pgId = "p", coinType = "c", payAmt = 100, location = "", title = "", memo = "", mgrId = "", svcInf = "", chkDup = "NONE", reserved = "" }, calls);
            Sdk.Reply();
            Assert.Equal(100, calls.Arg<RENRELIACoinData>("onCoin", 0).GetChrg1Bal());
            RENRELIAUseCoinData use = new RENRELIAUseCoinData { chnl = "GG", coinType = "c", cpId = "cp", itemId = "sword", useAmt = -1, location = "", title = "", memo = "", mgrId = "", svcInf = "", chkDup = "NONE", reserved = "" };
            RENRELIACoinJp.RequestUseCoin(use, calls);
            Sdk.Reply();
            // A negative use amount is rejected. The failing result is argument index 1 of onCoin,
            // and the balance is left untouched.
            Assert.Equal(RENRELIAResult.RENRELIAResultCode.RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ARGUMENT, calls.Arg<RENRELIAResult>("onCoin", 1).GetCode());
            // The same request object is reused with a valid amount. 100 charged minus 30 used
            // leaves 70, and 30 is reported as the amount taken.
            use.useAmt = 30;
            RENRELIACoinJp.RequestUseCoin(use, calls);
            Sdk.Reply();
            Assert.Equal(30, calls.Arg<RENRELIACoinData>("onCoin", 0).GetMinusAmt());
            Assert.Equal(70, calls.Arg<RENRELIACoinData>("onCoin", 0).GetChrg1Bal());

            RENRELIACoinJp.QueryUseCoinHistory(new RENRELIAUseCoinHistoryData { chnl = "GG", coinType = "c", stDt = "", edDt = "", itemId = "", reserved = "" }, calls);
            Sdk.Reply();
            // Only one entry appears in the history, for 30. The rejected use of -1 was never
            // recorded.
            RENRELIAUseCoinHistory history = Assert.Single(calls.Arg<List<RENRELIAUseCoinHistory>>("onQueryUseCoinHistory", 0));
            Assert.Equal(30, history.GetPayAmt());
            Assert.Equal(1, history.GetRowCnt());
        }

        [Fact]
        public void ProfilesAndTheMembersOwnProfileAnswer()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            RENRELIAProfile.LoadProfiles(new List<long> { 42 }, calls);
            Sdk.Reply();
            RENRELIAProfile profile = Assert.Single(calls.Arg<List<RENRELIAProfile>>("OnProfilesLoad", 0));
            Assert.Equal(42, profile.GetMemberNo());
            // Two requests share one Reply. Both answers are read from the same recorder
            // afterwards.
            profile.LoadDetailedProfile(calls);
            RENRELIAMyProfile.LoadMyProfile(calls);
            Sdk.Reply();
            RENRELIADetailedProfile detailed = calls.Arg<RENRELIADetailedProfile>("OnDetailedProfileLoad", 0);
            // A fresh profile has a punishment count of 0 for the enum's default type.
            Assert.Equal(0, detailed.GetPunishmentCount(default(RENRELIADetailedProfile.RENRELIAPunishmentType)));

            // The profile object comes from the load answer above, so this only works after that
            // Reply.
            calls.Arg<RENRELIAMyProfile>("OnMyProfileLoad", 0).ConfirmToExposeOnline(false, calls);
            Sdk.Reply();
            Assert.True(calls.Arg<RENRELIAResult>("OnConfirm", 0).IsSuccess());
        }

        [Fact]
        public void FriendsOfAProviderMapToMembersAndBack()
        {
            Sdk.Start();
            Sdk.LogIn();
            // Seeds one friend with social id "fb-7" and nickname "Seven" for the provider lookup
            // below.
            RENRELIAUnityPluginActivity.AddFriend(0, "fb-7", "Seven");
            Calls calls = new Calls();
            RENRELIASocial.LoadFriends(RENRELIASocial.GlobalIdp.FACEBOOK, RENRELIASocial.ConstantFriendsUserState.ALREADY, RENRELIASocial.ConstantFriendsAppInstalled.EITHER, calls);
            Sdk.Reply();
            SocialFriendProfile friend = Assert.Single(calls.Arg<List<SocialFriendProfile>>("onCompletion", 0));
            Assert.Equal("Seven", friend.GetSocialNickname());

            // Social id to member number, then member number back to social id. The last assertion
            // checks that the round trip returns the same id.
            RENRELIASocial.QueryRENRELIAMemberNos(new List<string> { friend.GetSocialId() }, calls);
            Sdk.Reply();
            long member = calls.Arg<Dictionary<string, long>>("onRENRELIAMemberNosReceive", 0)["fb-7"];
            RENRELIASocial.QueryIdpIds(new List<long> { member }, calls);
            Sdk.Reply();
            Assert.Equal("fb-7", calls.Arg<Dictionary<long, string>>("onOauthIDsReceive", 0)[member]);
        }

        [Fact]
        public void AScreenshotUploadedByTheDialogIsAnswered()
        {
            Sdk.Start();
            Calls calls = new Calls();
            RENRELIAFacebook.UploadScreenShotByUI(true, "look", calls);
            // The upload waits a frame for the capture to be written, then the answer comes.
            Sdk.Reply();
            // A single Reply is not enough here. The answer needs both batches of two frames.
            Sdk.Reply();
            Assert.True(calls.Arg<RENRELIAResult>("OnImageUpload", 0).IsSuccess());
        }

        [Fact]
        public void MailAndPacketsReachTheMember()
        {
            Sdk.Start();
            Sdk.LogIn();
            // Mail and the packet are sent to the logged-in member, so that same member receives
            // them.
            long me = RENRELIACore.GetInstance().GetMemberNo();
            Calls calls = new Calls();
            RENRELIAGameMail.SendGameMail(me, 1, "hello", calls);
            // The receive listener is registered before SendPacket. Otherwise the delivered packet
            // would have no listener to record it.
            RENRELIAMessage.AddPacketReceiveListener(calls);
            RENRELIAMessage.SendPacket(me, 3, new byte[] { 1, 2 }, calls);
            Sdk.Reply();
            Assert.Equal("hello", calls.Arg<RENRELIAGameMail>("OnGameMailSend", 0).GetContent());
            Assert.Equal(new byte[] { 1, 2 }, calls.Arg<byte[]>("OnPacketReceive", 3));

            // Loads the incoming box. Argument index 1 is the total count, which is 1 for the one
            // mail just sent.
            RENRELIAGameMail.LoadGameMails(1, RENRELIAGameMail.RENRELIAGameMailBoxType.RENRELIA_GAMEMAIL_BOX_INCOMING, DateTime.Now, 1, 10, true, calls);
            Sdk.Reply();
            Assert.Equal(1, calls.Arg<int>("OnGameMailsLoad", 1));
        }

        [Fact]
        public void AMailsDateKeepsItsYearOnADeviceWithTheThaiCalendar()
        {
            Sdk.Start();
            Sdk.LogIn();
            long me = RENRELIACore.GetInstance().GetMemberNo();
            Calls calls = new Calls();
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // The th-TH culture uses the Thai Buddhist calendar, whose year number is 543 above
            // the Gregorian year. A date written or read through the current culture would show
            // that shifted year.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
            try
            {
                RENRELIAGameMail.SendGameMail(me, 1, "hello", calls);
                Sdk.Reply();
                RENRELIAGameMail mail = calls.Arg<RENRELIAGameMail>("OnGameMailSend", 0);
                // The sent date's year must equal the Gregorian UTC year, so the culture's
                // calendar has no effect on it.
                Assert.Equal(DateTime.UtcNow.Year, mail.GetSentDate().Year);
            }
            finally
            {
                // The culture is restored even when an assertion fails, so later tests keep the
                // original culture.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AReportedScoreIsRankedFirst()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            RENRELIARanking.ReportRankingScore(1500, 2, "x", calls);
            // Report and load go out before one Reply. The load answer is expected to include the
            // score just reported.
            RENRELIARanking.LoadRanking(1, 2, calls);
            Sdk.Reply();
            Assert.True(calls.Arg<RENRELIAResult>("OnRankingReport", 0).IsSuccess());
            RENRELIARanking ranking = calls.Arg<RENRELIARanking>("OnRankingLoad", 0);
            // The loaded ranking has four periods.
            Assert.Equal(4, ranking.GetPeriods().Count);

            // Asks for all members in the total period, starting at 0, for up to 10 entries. The
            // first callback argument is this member's own score.
            ranking.QueryScoresByScope(RENRELIARanking.RENRELIARankingScope.RENRELIA_RANKINGSCOPE_ALL, RENRELIARanking.RENRELIARankingPeriod.RENRELIA_RANKINGPERIOD_TOTAL, 0, 10, calls);
            Sdk.Reply();
            RENRELIAScore mine = calls.Arg<RENRELIAScore>("OnScoresReceive", 0);
            // As the only reported score, it is graded 1, that is, first place.
            Assert.Equal(1, mine.GetGrade());
            Assert.Equal(1500, mine.GetScore());
        }

        [Fact]
        public void AFractionalScoreIsRankedWithItsFraction()
        {
            Sdk.Start();
            Sdk.LogIn();
            Calls calls = new Calls();
            RENRELIARanking.ReportRankingScore(1500.5, 2, "x", calls);
            RENRELIARanking.LoadRanking(1, 2, calls);
            Sdk.Reply();
            RENRELIARanking ranking = calls.Arg<RENRELIARanking>("OnRankingLoad", 0);
            ranking.QueryScoresByScope(RENRELIARanking.RENRELIARankingScope.RENRELIA_RANKINGSCOPE_ALL, RENRELIARanking.RENRELIARankingPeriod.RENRELIA_RANKINGPERIOD_TOTAL, 0, 10, calls);
            Sdk.Reply();
            // 1500.5 reads back exactly, so the score keeps its fraction rather than being cut to
            // 1500.
            Assert.Equal(1500.5, calls.Arg<RENRELIAScore>("OnScoresReceive", 0).GetScore());
        }

        [Fact]
        public void APlatformScreenShowsAndCloses()
        {
            Sdk.Start();
            Calls calls = new Calls();
            RENRELIAUiLauncher.GetInstance().addUiEventListener(calls);
            RENRELIAUiUri uri = RENRELIAUiFactory.GetUiUri(RENRELIAUiUri.RENRELIA_UIURL_CUSTOM);
            uri.SetParameter(RENRELIAUiUri.RENRELIA_UIPARA_CUSTOM_URI, "https://page.invalid/");
            // Launch and IsShow are checked before any Reply, so the view is expected to show at
            // once and OnShow is recorded right away.
            Assert.True(RENRELIAUiLauncher.GetInstance().Launch(uri));
            Assert.True(RENRELIAUiLauncher.GetInstance().IsShow());
            Assert.Equal("https://page.invalid/", RENRELIAUiLauncher.GetInstance().GetCurrentView().GetParameter(RENRELIAUiUri.RENRELIA_UIPARA_CUSTOM_URI));
            RENRELIAUiLauncher.GetInstance().CloseAllView();
            // The terms alert answers after Reply with agree set to true. It is recorded after
            // OnClose.
            RENRELIAUtil.AlertViewWithToastTerms(calls);
            Sdk.Reply();
            // The listener set is static and Start never clears it. The recorder is taken out so
            // later tests' UI events do not reach it.
            RENRELIAEventListener.sUiEventListnerSet.Remove(calls);

            // The exact sequence also proves OnHide never fired and nothing was recorded twice.
            Assert.Equal(new[] { "OnShow", "OnClose", "onCheckResult" }, calls.Names.ToArray());
            Assert.False(RENRELIAUiLauncher.GetInstance().IsShow());
            Assert.True(calls.Arg<bool>("onCheckResult", 0));
        }

        [Fact]
        public void AReleasedResultLeavesTheHandleTable()
        {
            Sdk.Start();
            Calls calls = new Calls();
            RENRELIAServiceProperties properties = RENRELIACore.GetInstance().GetServiceProperties();
            properties.LoadServiceProperties(calls);
            Sdk.Reply();
            // ObjectCount is the number of handles the simulated service holds. It is read after
            // the answer, so the result's own handle is already counted.
            int held = RENRELIAUnityPluginActivity.ObjectCount;
            RENRELIAResult result = calls.Arg<RENRELIAResult>("OnServicePropertiesLoad", 0);
            // A successful result prints its code as 0.
            Assert.Contains("Code=0", result.ToString());
            result.Dispose();
            // Disposing the result releases exactly one handle.
            Assert.Equal(held - 1, RENRELIAUnityPluginActivity.ObjectCount);
        }

        [Fact]
        public void EachWebNameHasAUrlOfItsOwn()
        {
            Sdk.Start();
            RENRELIAServiceProperties properties = RENRELIACore.GetInstance().GetServiceProperties();
            // SupportUrl and PrivacyTerms are the samples' other names of two platform names.
            List<string> urls = new List<string>();
            // Enum.GetNames yields each name once. Each name is parsed back to its value and its
            // URL is collected.
            foreach (string name in Enum.GetNames(typeof(RENRELIAServiceProperties.RENRELIAWebName)))
                if (name != "SupportUrl" && name != "PrivacyTerms")
                    urls.Add(properties.GetWebURL((RENRELIAServiceProperties.RENRELIAWebName)Enum.Parse(typeof(RENRELIAServiceProperties.RENRELIAWebName), name)));
            // A set drops duplicates, so the counts are equal only if no two web names share a
            // URL.
            Assert.Equal(urls.Count, new HashSet<string>(urls).Count);
        }
    }
}

namespace Game.Tests
{
    /// <summary>Records the ages the birth-date change event hands each listener.</summary>
    class ProfileWatcher : RENRELIAMyProfile.RENRELIAChangeMyProfileListener, RENRELIAMyProfile.RENRELIAReportBirthDateCB
    {
        /// <summary>
        /// One entry per birth-date change event, in arrival order.
        /// </summary>
        public readonly List<int> Ages = new List<int>();
        public void OnMyProfileBirthDateChange(int age) { Ages.Add(age); }
        /// <summary>
        /// The remaining members are empty, only to satisfy the two interfaces. Events other than a
        /// birth-date change are ignored.
        /// </summary>
        public void OnReport(RENRELIAResult result) { }
        public void OnMyProfileAllPropertiesChange() { }
        public void OnMyProfileNicknameChange(string nickname) { }
        public void OnMyProfileTodayWordsChange(string todayWords) { }
        public void OnMyProfileImageChange() { }
        public void OnMyProfilePhoneNoChange(string phoneNo) { }
        public void OnMyProfileGenderChange(RENRELIADetailedProfile.RENRELIAGender gender) { }
        public void OnMyProfileIdpIDChange() { }
        public void OnMyProfileGameUserDataChange(string gameUserData) { }
        public void OnMyProfileExposeOnlineChange(bool expose) { }
        public void OnMyProfileExposeAgeChange(bool expose) { }
        public void OnMyProfileExposeGenderChange(bool expose) { }
        public void OnMyProfileExposeIdpIDChange() { }
        public void OnMyProfileUseAddressBookChange(bool use) { }
    }

    [Collection("Engine")]
    public class SdkProfileChangeTests
    {
        [Fact]
        public void EveryProfileChangeListenerGetsTheSameNewValue()
        {
            Sdk.Start();
            Sdk.LogIn();
            // Two watchers are registered but only first is passed as the report callback. second
            // must still hear the change through the listener set.
            ProfileWatcher first = new ProfileWatcher(), second = new ProfileWatcher();
            RENRELIAMyProfile.AddMyProfileChangeListener(first);
            RENRELIAMyProfile.AddMyProfileChangeListener(second);
            Calls calls = new Calls();
            RENRELIAMyProfile.LoadMyProfile(calls);
            Sdk.Reply();

            calls.Arg<RENRELIAMyProfile>("OnMyProfileLoad", 0).ReportBirthDate(1990, 5, 17, first);
            Sdk.Reply();

            Assert.Single(first.Ages);
            // Both watchers got exactly one event with the same age. The listeners are not removed
            // afterwards.
            Assert.Equal(first.Ages, second.Ages);
        }

        [Fact]
        public void TheAgeComesFromTheBirthDateAndOnlyALoginMakesAPlayer()
        {
            Sdk.Start();
            Sdk.LogIn();
            ProfileWatcher watcher = new ProfileWatcher();
            RENRELIAMyProfile.AddMyProfileChangeListener(watcher);
            Calls calls = new Calls();
            RENRELIAMyProfile.LoadMyProfile(calls);
            // Following member 42 happens before the profiles are loaded, so 42's relation is
            // FOLLOW when read below.
            RENRELIASocial.FollowMembers(new List<long> { 42 }, calls);
            Sdk.Reply();
            // The birth date is reported before the profile and the two others are reloaded, all
            // in one Reply. The reloaded profile must already show the new age.
            calls.Arg<RENRELIAMyProfile>("OnMyProfileLoad", 0).ReportBirthDate(1994, 5, 17, watcher);
            RENRELIAMyProfile.LoadMyProfile(calls);
            RENRELIAProfile.LoadProfiles(new List<long> { 42, 43 }, calls);
            Sdk.Reply();
            // Removed from the static listener set so later tests do not add to this watcher.
            RENRELIAEventListener.sChangeMyProfileListenerSet.Remove(watcher);

            DateTime today = DateTime.Today;
            // The age is whole years since 1994, one less until May 17 is reached. In the year 30
            // years after 1994, the age is 29 before May 17 and 30 from May 17 on.
            int age = today.Year - 1994 - (today < new DateTime(today.Year, 5, 17) ? 1 : 0);
            Assert.Equal(new List<int> { age }, watcher.Ages);
            RENRELIADetailedProfile mine = calls.Arg<RENRELIAMyProfile>("OnMyProfileLoad", 0).GetDetailedProfile();
            Assert.Equal(age, mine.GetAge());
            // The logged-in member has played only the current game, reported by its game number.
            Assert.Equal(new List<int> { RENRELIACore.GetInstance().GetGameNo() }, mine.GetPlayedGameNoList());

            List<RENRELIAProfile> others = calls.Arg<List<RENRELIAProfile>>("OnProfilesLoad", 0);
            Assert.Equal(RENRELIADetailedProfile.RENRELIARelationType.RENRELIA_RELATIONTYPE_FOLLOW, others[0].GetDetailedProfile().GetRelationTypeFromMe());
            // Member 43 was never followed, so its relation is NONE.
            Assert.Equal(RENRELIADetailedProfile.RENRELIARelationType.RENRELIA_RELATIONTYPE_NONE, others[1].GetDetailedProfile().GetRelationTypeFromMe());
            // Member 43 never logged in, so no game counts as played. Only a login adds a game to
            // the played list.
            Assert.Empty(others[1].GetDetailedProfile().GetPlayedGameNoList());
        }
    }
}
