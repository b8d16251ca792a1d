/*
 * Runs a full player start against the SDK and checks what the game's platform object does with
 * it: login, friend loading, UI views, resume, account linking and purchases. Each test goes
 * through StartOnThePlatform, which sets the SDK's launch state, optional game server address, one
 * friend and one product before the player runs. The purchase tests feed the game's payment reply
 * straight into Network.CallbackServerResponse, then ask the SDK for pending item deliveries to
 * see whether the delivery was closed. The Engine collection keeps these tests, which share static
 * engine and SDK state, from running in parallel with the others in it.
 */
using System.Collections.Generic;
using com.drametor.renrelia.unityPlugin;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>GamePlatform's SDK path (platform NHN) as the player starts it, in client-only mode.</summary>
    [Collection("Engine")]
    public class PlatformTests
    {
        /// <summary>
        /// Returns the GamePlatform MainManager holds once the run ends; a null gameServerAddress
        /// leaves the GAMESVR entry untouched.
        /// </summary>
        static GamePlatform StartOnThePlatform(string gameServerAddress = null, int launchingState = 0)
        {
            // Comes first so the settings below go onto a fresh SDK state.
            Sdk.Fresh();
            RENRELIAUnityPluginActivity.LaunchingState = launchingState;
            if (gameServerAddress != null)
                RENRELIAUnityPluginActivity.ServerAddresses["GAMESVR"] = gameServerAddress;
            RENRELIAUnityPluginActivity.AddFriend(0, "fb-7", "Seven");
            RENRELIAUnityPluginActivity.AddProduct("gem_100", "100 gems", 0.99, "USD");
            // Run returns after the requested 40 frames, so every assertion in the callers sees
            // the state those frames left.
            var options = UnityPlayer.Options.Parse(new[] { "--frames", "40", "--quiet", "--platform", "NHN" });
            UnityPlayer.Player.Start(options);
            UnityPlayer.Player.Run(options);
            return MainManager.Instance.platform;
        }

        [Fact]
        public void TheStartLogsInThroughTheSdkAndLoadsTheFriendsWithTheirPictures()
        {
            GamePlatform platform = StartOnThePlatform();

            Assert.True(RENRELIACore.IsLoggedIn);
            Assert.Equal(RENRELIAUnityPluginActivity.DeviceMemberNo.ToString(), platform.MemberNo);
            // Assert.Single both checks that the one friend added above is the only unused one and
            // returns its number.
            long friend = Assert.Single(platform.GetUnusedFriendList());
            Assert.Equal("Seven", platform.GetFriendInfo(friend).socialNickname);

            var screen = new UnityEngine.GameObject("friends").AddComponent<ReplyWatcher>();
            platform.GetSocialIdOfFriends(new List<long> { friend }, new CallbackHandler(screen.gameObject, "OnReply"));
            // Two frames let the handler be called before its dictionary is read.
            EngineLoop.RunFrames(2);
            Assert.False(string.IsNullOrEmpty(((Dictionary<long, string>)screen.Got)[friend]));

            platform.LaunchGoogleMarket();
            Assert.Equal(RENRELIAUiUri.RENRELIAUiUriAction.SUPPORTS_NOTICE, RENRELIAUiLauncher.GetInstance().GetCurrentView().GetAction());
            // Closing the views here makes IsShow below depend on LinkToEvent alone.
            RENRELIAUiLauncher.GetInstance().CloseAllView();
            // Set before LinkToEvent, the state in which this test expects it to open a view.
            MainManager.Instance.couponActive = true;
            platform.LinkToEvent();
            Assert.True(RENRELIAUiLauncher.GetInstance().IsShow());
            RENRELIAUiLauncher.GetInstance().CloseAllView();
        }

        /// <summary>
        /// Split on colons, the first address has three parts and the second eight; both must still
        /// reach the login.
        /// </summary>
        [Theory]
        [InlineData("GAMESVR:TCP:7908")]
        [InlineData("GAMESVR:TCP:0:0:127.0.0.1:7908:patch.example:12")]
        public void AGameServerAddressOfThreeOrEightPartsStillStartsTheNetworkAndTheLogin(string address)
        {
            GamePlatform platform = StartOnThePlatform(address);

            Assert.Equal(RENRELIAUnityPluginActivity.DeviceMemberNo.ToString(), platform.MemberNo);
        }

        [Fact]
        public void AServiceThatHasEndedStartsNoNetworkButRetriesThePlatformLogin()
        {
            // With this launch state, a loginResult of 0 afterwards shows the game server login
            // never went out.
            StartOnThePlatform(launchingState: (int)RENRELIAServiceProperties.RENRELIALaunchingState.ERROR_SERVICE_END);

            Assert.True(RENRELIACore.IsLoggedIn);
            Assert.Equal(0, Network.Instance.loginResult);
        }

        [Fact]
        public void AResumeWhileLoggedInKeepsTheStageState()
        {
            GamePlatform platform = StartOnThePlatform();
            Network.Instance.ModifyStageData(101, 500, 100, 30);

            // The engine reaches the handler by name; false means the app resumes, not pauses.
            platform.SendMessage("OnApplicationPause", false);
            EngineLoop.RunFrames(3);

            Assert.True(Network.Instance.IsAlreadyEnteredStage(101));
        }

        [Fact]
        public void AnAccountLinkWithoutAMemberMapsTheAccountOntoTheSession()
        {
            GamePlatform platform = StartOnThePlatform();
            // Clearing MemberNo puts the link on the path with no member, which must restore it.
            platform.MemberNo = null;

            Assert.True(platform.RequestAccountLink(GamePlatform.AccountType.GOOGLE));
            EngineLoop.RunFrames(2);

            Assert.Equal(GamePlatform.AccountType.GOOGLE, platform.GetCurrentLoginType());
            Assert.Equal(RENRELIAUnityPluginActivity.DeviceMemberNo.ToString(), platform.MemberNo);
        }

        [Fact]
        public void APurchaseIsUnpaidUntilPaidThenDeliveredAndFinishedOnceTheServerCreditsIt()
        {
            GamePlatform platform = StartOnThePlatform();
            var shop = new UnityEngine.GameObject("shop").AddComponent<ReplyWatcher>();
            platform.GetProductInfos(true, new CallbackHandler(shop.gameObject, "OnReply"));
            EngineLoop.RunFrames(3);
            // The product query's handler gets true once the product list has loaded.
            Assert.Equal(true, shop.Got);

            platform.Purchase("gem_100", new CallbackHandler(shop.gameObject, "OnReply"));
            EngineLoop.RunFrames(2);
            // Before PayPurchases is set, the SDK ends the purchase as canceled by the user.
            Assert.Equal((int)RENRELIAPaymentGemCommand.RENRELIAPurchaseResultCode.USER_CANCELED,
                ((RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult)shop.Got).result);

            RENRELIAUnityPluginActivity.PayPurchases = true;
            // Cleared so the null check below shows a paid purchase gets no reply until the server
            // credits it.
            shop.Got = null;
            platform.Purchase("gem_100", new CallbackHandler(shop.gameObject, "OnReply"));
            EngineLoop.RunFrames(3);
            Assert.Null(shop.Got);

            // The delivery went to the game server; its payment decoder hands the credited delivery back.
            var pending = new Calls();
            RENRELIAItemDelivery.RequestItemDelivery(pending);
            Sdk.Reply();
            // Argument 1 of the SDK's delivery callback is the transaction, argument 2 the list of
            // open items.
            long transaction = pending.Arg<long>("OnRequestItemDelivery", 1);
            var item = Assert.Single(pending.Arg<List<RENRELIAItemDelivery.RENRELIAItemInfo>>("OnRequestItemDelivery", 2));
            // Result code 0 with the delivered item's sequence credits the delivery, which reaches
            // the shop's handler with the same transaction.
            Network.Instance.CallbackServerResponse(PROTOCOL.RENRELIA_PAYMENT_GEM, new RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult(
                0, new List<RENRELIAPaymentGemCommand.RENRELIAPaymentGemRewardData>(), transaction, new List<long> { item.GetItemSequence() }));
            Assert.Equal(transaction, ((RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult)shop.Got).transactionId);

            RENRELIAItemDelivery.RequestItemDelivery(pending);
            Sdk.Reply();
            // Once credited, the delivery no longer comes back as open.
            Assert.Empty(pending.Arg<List<RENRELIAItemDelivery.RENRELIAItemInfo>>("OnRequestItemDelivery", 2));
        }

        [Fact]
        public void ADeliveryTheServerDoesNotCreditStaysOpenForTheNextRequest()
        {
            GamePlatform platform = StartOnThePlatform();
            var shop = new UnityEngine.GameObject("shop").AddComponent<ReplyWatcher>();
            RENRELIAUnityPluginActivity.PayPurchases = true;
            platform.Purchase("gem_100", new CallbackHandler(shop.gameObject, "OnReply"));
            EngineLoop.RunFrames(3);

            // A nonzero result code (3) is handed to the shop without crediting the delivery.
            Network.Instance.CallbackServerResponse(PROTOCOL.RENRELIA_PAYMENT_GEM, new RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult(3));
            Assert.Equal(3, ((RENRELIAPaymentGemCommand.RENRELIAPaymentGemCommandResult)shop.Got).result);

            var pending = new Calls();
            RENRELIAItemDelivery.RequestItemDelivery(pending);
            Sdk.Reply();
            Assert.Equal("gem_100", Assert.Single(pending.Arg<List<RENRELIAItemDelivery.RENRELIAItemInfo>>("OnRequestItemDelivery", 2)).GetItemId());
        }
    }
}
