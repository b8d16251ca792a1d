// Stand-in for the RENRELIA SDK's native Java plugin (part of RENRELIAUnityPluginActivity): the social service.
// Members and their profiles, identity-provider ids, follows and blocks, mates, friends of a provider, Facebook and
// Twitter, game mail, messages, rankings, achievements, the game catalogue, per-member storage, promotions and
// analytics reports, all kept in memory; each request answers through its reply method as the others do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace com.drametor.renrelia.unityPlugin
{
    public static partial class RENRELIAUnityPluginActivity
    {
        /// <summary>
        /// Keeps the social service's state in static collections shared across this partial class:
        /// members by number, provider ids, follow and block pairs, mate relations, mails,
        /// messages, score boards, achievements and per-member storage. Requests read or change
        /// that state, then pass the outcome to Send together with the caller's handler number and
        /// a code from Result. Records handed to the game travel as numbers made by New or
        /// FromRecord, and the getters read them back through P and Value. When memberNo is zero,
        /// profile loading, mail sending, score reports and achievement reports pass 4105 to Result
        /// instead of 0. ResetSocial empties the state and restarts the numbering of provider
        /// members, mails and messages, while Played records a member's first login and recent
        /// game, and Now stamps times in UTC as yyyyMMddHHmmss.
        /// </summary>
        static string Now() { return DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture); }

        // ---- members and profiles ----

        static readonly Dictionary<long, Dictionary<string, object>> members = new Dictionary<long, Dictionary<string, object>>();

        /// <summary>A member's profile record, made on first sight.</summary>
        static Dictionary<string, object> Member(long no)
        {
            Dictionary<string, object> m;
            if (!members.TryGetValue(no, out m))
            {
                members[no] = m = new Dictionary<string, object>
                {
                    { "MemberNo", no }, { "Nickname", "member" + no }, { "TodayWords", string.Empty }, { "LastLoginDate", Now() },
                    { "RecentPlayedGameNo", 0 }, { "Valid", true }, { "OnlineExposed", true }, { "Age", 0 }, { "Gender", 0 },
                    { "GameUserData", string.Empty }, { "AgeExposed", false }, { "GenderExposed", false }, { "Admin", false },
                    { "NicknameChanged", false }, { "PhoneNo", string.Empty }, { "DrametorID", "id" + no }, { "UseAddressBook", false },
                    { "BirthDate", 0 }, { "IdpIDs", new Dictionary<int, string>() }
                };
            }
            return m;
        }

        static int ProfileObject(string kind, long no) { return FromRecord(kind, Member(no)); }

        static long MemberOf(int profileNum) { return Value<long>(profileNum, "MemberNo"); }

        static string ImageUrl(long no, bool thumbnail) { return "https://image.invalid/profile/" + no + (thumbnail ? "_thumb" : string.Empty) + ".png"; }

        public static long renrelia_profile_getMemberNo(int profileNum) { return P<long>(profileNum); }
        public static string renrelia_profile_getNickname(int profileNum) { return P<string>(profileNum); }
        public static string renrelia_profile_getLastLoginDate(int profileNum) { return P<string>(profileNum); }
        public static int renrelia_profile_getRecentPlayedGameNo(int profileNum) { return P<int>(profileNum); }
        public static bool renrelia_profile_isOnlineExposed(int profileNum) { return P<bool>(profileNum); }
        public static bool renrelia_profile_isValid(int profileNum) { return P<bool>(profileNum); }
        public static string renrelia_profile_getProfileImageURL(int profileNum, bool isThumbnail) { return ImageUrl(MemberOf(profileNum), isThumbnail); }
        public static string renrelia_profile_getProfileImageURL2(long memberNo, bool isThumbnail) { return ImageUrl(memberNo, isThumbnail); }
        public static int renrelia_profile_getDetailedProfile(int profileNum) { return ProfileObject("detailedProfile", MemberOf(profileNum)); }
        public static string renrelia_profile_toString(int profileNum) { return Describe(profileNum); }

        public static void renrelia_profile_loadProfiles(long[] memberNos, int handlerNum)
        {
            Send("renrelia_profile_loadProfiles_onProfilesLoad", handlerNum, Counted((memberNos ?? new long[0]).Select(no => ProfileObject("profile", no))), Result());
        }

        public static void renrelia_profile_loadDetailedProfile(int profileNum, int handlerNum)
        {
            Send("renrelia_profile_loadDetailedProfile_onDetailedProfileLoad", handlerNum, ProfileObject("detailedProfile", MemberOf(profileNum)), Result());
        }

        /// <summary>One image url per asked member, in the order asked.</summary>
        public static void renrelia_profile_requestProfileImageUrls(long[] memberNos, bool isThumbnail, int handlerNum)
        {
            Send("renrelia_profile_requestProfileImageUrls_onProfileImageUrlsReceive", handlerNum,
                 Counted((memberNos ?? new long[0]).Select(no => ImageUrl(no, isThumbnail))), Result());
        }

        /// <summary>Each member with the game they play now: this game for a member who is logged in here, else none.</summary>
        public static void renrelia_profile_queryCurrentGameNos(long[] memberNos, int handlerNum)
        {
            Send("renrelia_profile_queryCurrentGameNos_onCurrentGameNosReceive", handlerNum,
                 Counted(memberNos ?? new long[0], no => new object[] { no, no == memberNo && no != 0 ? gameNo : 0 }), Result());
        }

        public static int renrelia_detailedProfile_getAge(int detailedProfileNum) { return P<int>(detailedProfileNum); }
        public static int renrelia_detailedProfile_getGender(int detailedProfileNum) { return P<int>(detailedProfileNum); }
        public static string renrelia_detailedProfile_getGameUserData(int detailedProfileNum) { return P<string>(detailedProfileNum); }
        public static string renrelia_detailedProfile_getTodayWords(int detailedProfileNum) { return P<string>(detailedProfileNum); }
        public static bool renrelia_detailedProfile_isAdmin(int detailedProfileNum) { return P<bool>(detailedProfileNum); }
        public static bool renrelia_detailedProfile_isAgeExposed(int detailedProfileNum) { return P<bool>(detailedProfileNum); }
        public static bool renrelia_detailedProfile_isGenderExposed(int detailedProfileNum) { return P<bool>(detailedProfileNum); }
        public static bool renrelia_detailedProfile_isNicknameChanged(int detailedProfileNum) { return P<bool>(detailedProfileNum); }
        public static string renrelia_detailedProfile_getPlayedGameNoList(int detailedProfileNum) { return firstPlayed.ContainsKey(MemberOf(detailedProfileNum)) ? "1$" + gameNo + "$" : "0$"; }
        public static int renrelia_detailedProfile_getRelationTypeFromMe(int detailedProfileNum) { return RelationType(memberNo, MemberOf(detailedProfileNum)); }
        public static int renrelia_detailedProfile_getRelationTypeToMe(int detailedProfileNum) { return RelationType(MemberOf(detailedProfileNum), memberNo); }
        public static string renrelia_detailedProfile_toString(int detailedProfileNum) { return Describe(detailedProfileNum); }

        static Dictionary<int, string> IdpIDs(int num) { Obj o = At(num); return o == null ? new Dictionary<int, string>() : (Dictionary<int, string>)o["IdpIDs"]; }
        public static string renrelia_detailedProfile_getIdpID(int detailedProfileNum, int code) { string id; return IdpIDs(detailedProfileNum).TryGetValue(code, out id) ? id : string.Empty; }
        public static bool renrelia_detailedProfile_isIdpIDExposed(int detailedProfileNum, int code) { return IdpIDs(detailedProfileNum).ContainsKey(code); }

        /// <summary>A member under punishment: none here.</summary>
        public static int renrelia_detailedProfile_getPunishmentCount(int detailedProfileNum, int type) { return 0; }
        public static string renrelia_detailedProfile_getPunishmentEndDate(int detailedProfileNum, int type) { return "19700101000000"; }

        // ---- my profile ----

        public static void renrelia_myProfile_loadMyProfile(int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : 0);
            Send("renrelia_myProfile_loadMyProfile_onMyProfileLoad", handlerNum, Succeeded(result) ? ProfileObject("myProfile", memberNo) : -1, result);
        }

        public static string renrelia_myProfile_getDrametorID(int myProfileNum) { return P<string>(myProfileNum); }
        public static string renrelia_myProfile_getPhoneNo(int myProfileNum) { return P<string>(myProfileNum); }
        public static bool renrelia_myProfile_useAddressBook(int myProfileNum) { return Value<bool>(myProfileNum, "UseAddressBook"); }
        public static string renrelia_myProfile_toString(int myProfileNum) { return Describe(myProfileNum); }

        /// <summary>Stores a change of the member's own profile, answers the request, then tells the change listeners.</summary>
        static void Report(int myProfileNum, string reply, int handlerNum, string key, object value, string change, params object[] changeFields)
        {
            int result = Result(At(myProfileNum) == null ? 4099 : 0);       // RENRELIA_RESULT_CODE_INVALID_PARAMETER
            if (Succeeded(result) && key != null)
            {
                Member(MemberOf(myProfileNum))[key] = value;
                At(myProfileNum)[key] = value;
            }
            Send(reply, handlerNum, result);
            if (Succeeded(result) && change != null) Send("renrelia_myProfile_addMyProfileChangeListener_onMyProfile" + change + "Change", changeFields);
        }

        public static void renrelia_myProfile_reportNickname(int myProfileNum, string nickname, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_reportNickname_onReport", handlerNum, "Nickname", nickname, "Nickname", nickname); }
        public static void renrelia_myProfile_reportTodayWords(int myProfileNum, string todayWords, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_reportTodayWords_onReport", handlerNum, "TodayWords", todayWords, "TodayWords", todayWords); }
        public static void renrelia_myProfile_reportGameUserData(int myProfileNum, string gameUserData, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_reportGameUserData_onReport", handlerNum, "GameUserData", gameUserData, "GameUserData", gameUserData); }
        public static void renrelia_myProfile_reportGender(int myProfileNum, int gender, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_reportGender_onReport", handlerNum, "Gender", gender, "Gender", gender); }
        /// <summary>Stores the birth date and the age it makes today; the change listeners hear the age.</summary>
        public static void renrelia_myProfile_reportBirthDate(int myProfileNum, int year, int month, int day, int handlerNum)
        {
            int birthDate = year * 10000 + month * 100 + day;
            DateTime today = DateTime.Today;
            int age = today.Year - year - (today.Month * 100 + today.Day < month * 100 + day ? 1 : 0);
            if (At(myProfileNum) != null) Member(MemberOf(myProfileNum))["BirthDate"] = At(myProfileNum)["BirthDate"] = birthDate;
            Report(myProfileNum, "renrelia_myProfile_reportBirthDate_onReport", handlerNum, "Age", age, "BirthDate", age);
        }
        public static void renrelia_myProfile_reportIdpID(int myProfileNum, int idpCode, string id, int handlerNum)
        {
            if (At(myProfileNum) != null) ((Dictionary<int, string>)Member(MemberOf(myProfileNum))["IdpIDs"])[idpCode] = id;
            Report(myProfileNum, "renrelia_myProfile_reportIdpID_onReport", handlerNum, null, null, "IdpID");
        }
        public static void renrelia_myProfile_requestCertificationNo(int myProfileNum, string phoneNo, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_requestCertificationNo_onReport", handlerNum, null, null, null); }
        public static void renrelia_myProfile_requestCertificationNo(int myProfileNum, string phoneNo, string email, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_requestCertificationNo_onReport", handlerNum, null, null, null); }
        public static void renrelia_myProfile_reportPhoneNo(int myProfileNum, int certificationNo, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_reportPhoneNo_onReport", handlerNum, null, null, null); }
        public static void renrelia_myProfile_uploadProfileImage(int myProfileNum, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_uploadProfileImage_onUpload", handlerNum, null, null, "Image"); }
        public static void renrelia_myProfile_deleteProfileImage(int myProfileNum, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_deleteProfileImage_onDelete", handlerNum, null, null, "Image"); }
        public static void renrelia_myProfile_confirmToExposeOnline(int myProfileNum, bool confirm, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_confirmToExposeOnline_onConfirm", handlerNum, "OnlineExposed", confirm, "ExposeOnline", confirm); }
        public static void renrelia_myProfile_confirmToExposeAge(int myProfileNum, bool confirm, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_confirmToExposeAge_onConfirm", handlerNum, "AgeExposed", confirm, "ExposeAge", confirm); }
        public static void renrelia_myProfile_confirmToExposeGender(int myProfileNum, bool confirm, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_confirmToExposeGender_onConfirm", handlerNum, "GenderExposed", confirm, "ExposeGender", confirm); }
        public static void renrelia_myProfile_confirmToExposeIdpID(int myProfileNum, int idpCode, bool confirm, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_confirmToExposeIdpID_onConfirm", handlerNum, null, null, "ExposeIdpID"); }
        public static void renrelia_myProfile_confirmToUseAddressbook(int myProfileNum, bool confirm, int handlerNum) { Report(myProfileNum, "renrelia_myProfile_confirmToUseAddressbook_onConfirm", handlerNum, "UseAddressBook", confirm, "UseAddressBook", confirm); }

        // ---- identity-provider ids ----

        static readonly Dictionary<string, long> idpMembers = new Dictionary<string, long>();
        static long nextIdpMember;

        /// <summary>The member behind a provider id: a member is made for an id on first sight.</summary>
        public static long MemberForIdpId(string idpId)
        {
            long no;
            if (!idpMembers.TryGetValue(idpId, out no)) idpMembers[idpId] = no = nextIdpMember++;
            return no;
        }

        static string IdpIdOf(long no) { return idpMembers.Where(kv => kv.Value == no).Select(kv => kv.Key).FirstOrDefault(); }

        static object[] MemberNos(string[] ids) { return Counted((ids ?? new string[0]).Where(id => !string.IsNullOrEmpty(id)), id => new object[] { id, MemberForIdpId(id) }); }

        static object[] IdpIds(long[] nos) { return Counted((nos ?? new long[0]).Where(no => IdpIdOf(no) != null), no => new object[] { no, IdpIdOf(no) }); }

        public static void renrelia_social_queryRENRELIAMemberNos(string[] idpIds, int handlerNum) { Send("renrelia_social_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive", handlerNum, MemberNos(idpIds), Result()); }
        public static void renrelia_social_queryIdpIds(long[] memberNos, int handlerNum) { Send("renrelia_social_queryIdpIds_onOauthIDsReceive", handlerNum, IdpIds(memberNos), Result()); }
        public static void renrelia_kakao_queryRENRELIAMemberNos(string[] kakaoIds, int handlerNum) { Send("renrelia_kakao_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive", handlerNum, MemberNos(kakaoIds), Result()); }
        public static void renrelia_kakao_queryKakaoIds(long[] memberNos, int handlerNum) { Send("renrelia_kakao_queryKakaoIds_onKakaoIDsReceive", handlerNum, IdpIds(memberNos), Result()); }
        public static void renrelia_band_queryRENRELIAMemberNos(string[] bandIds, int handlerNum) { Send("renrelia_band_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive", handlerNum, MemberNos(bandIds), Result()); }
        public static void renrelia_band_queryBandIds(long[] memberNos, int handlerNum) { Send("renrelia_band_queryBandIds_onBandIDsReceive", handlerNum, IdpIds(memberNos), Result()); }

        // ---- friends of a provider ----

        sealed class Friend
        {
            public int Idp;
            public string Id, Nickname, PhotoUrl;
        }

        static readonly List<Friend> friends = new List<Friend>();

        /// <summary>A friend the member has at a provider (GlobalIdp position: 0 Facebook, 1 Google+, 2 Game Center).</summary>
        public static void AddFriend(int globalIdp, string socialId, string nickname)
        {
            friends.Add(new Friend { Idp = globalIdp, Id = socialId, Nickname = nickname, PhotoUrl = "https://image.invalid/social/" + socialId + ".png" });
        }

        public static void renrelia_social_loadFriends(int globalIdpNum, int index, int count, int handlerNum)
        {
            IEnumerable<Friend> page = friends.Where(f => f.Idp == globalIdpNum).Skip(Math.Max(0, index));
            if (count > 0) page = page.Take(count);
            Send("renrelia_social_loadFriends_onCompletion", handlerNum,
                 Counted(page.ToList(), f => New("socialFriendProfile", "SocialId", f.Id, "SocialNickname", f.Nickname, "SocialPhotoUrl", f.PhotoUrl)), Result());
        }

        public static string renrelia_social_getSocialId(int socialFriendProfileNum) { return P<string>(socialFriendProfileNum); }
        public static string renrelia_social_getSocialNickname(int socialFriendProfileNum) { return P<string>(socialFriendProfileNum); }
        public static string renrelia_social_getSocialPhotoUrl(int socialFriendProfileNum) { return P<string>(socialFriendProfileNum); }
        public static string renrelia_social_toString(int socialFriendProfileNum) { return Describe(socialFriendProfileNum); }

        // ---- follows and blocks ----

        static readonly HashSet<Tuple<long, long>> following = new HashSet<Tuple<long, long>>();
        static readonly HashSet<Tuple<long, long>> blocking = new HashSet<Tuple<long, long>>();

        static IEnumerable<long> Page(IEnumerable<long> all, int index, int count)
        {
            IEnumerable<long> page = all.Skip(Math.Max(0, index));
            return count > 0 ? page.Take(count) : page;
        }

        static List<long> Following(long who) { return following.Where(p => p.Item1 == who).Select(p => p.Item2).ToList(); }
        static List<long> Blocking(long who) { return blocking.Where(p => p.Item1 == who).Select(p => p.Item2).ToList(); }

        public static void renrelia_social_followMembers(long[] memberNos, int handlerNum)
        {
            foreach (long no in memberNos ?? new long[0]) following.Add(Tuple.Create(memberNo, no));
            Send("renrelia_social_followMembers_onMembersFollow", handlerNum, Counted(memberNos ?? new long[0]), Result());
        }

        public static void renrelia_social_blockMembers(long[] memberNos, int handlerNum)
        {
            foreach (long no in memberNos ?? new long[0]) blocking.Add(Tuple.Create(memberNo, no));
            Send("renrelia_social_blockMembers_onMembersBlock", handlerNum, Counted(memberNos ?? new long[0]), Result());
        }

        public static void renrelia_social_unfollowMembers(long[] memberNos, int handlerNum)
        {
            foreach (long no in memberNos ?? new long[0]) following.Remove(Tuple.Create(memberNo, no));
            Send("renrelia_social_unfollowMembers_onMembersUnfollow", handlerNum, Result());
        }

        public static void renrelia_social_unblockMembers(long[] memberNos, int handlerNum)
        {
            foreach (long no in memberNos ?? new long[0]) blocking.Remove(Tuple.Create(memberNo, no));
            Send("renrelia_social_unblockMembers_onMembersUnblock", handlerNum, Result());
        }

        public static void renrelia_social_queryFollowingMemberCount(int handlerNum) { Send("renrelia_social_queryFollowingMemberCount_onMemberCountReceive", handlerNum, Following(memberNo).Count, Result()); }
        public static void renrelia_social_queryBlockingMemberCount(int handlerNum) { Send("renrelia_social_queryBlockingMemberCount_onMemberCountReceive", handlerNum, Blocking(memberNo).Count, Result()); }
        public static void renrelia_social_queryFollowingMembers(int index, int count, int handlerNum) { Send("renrelia_social_queryFollowingMembers_onMembersReceive", handlerNum, Counted(Page(Following(memberNo), index, count)), Result()); }
        public static void renrelia_social_queryBlockingMembers(int index, int count, int handlerNum) { Send("renrelia_social_queryBlockingMembers_onMembersReceive", handlerNum, Counted(Page(Blocking(memberNo), index, count)), Result()); }
        public static void renrelia_social_queryFollowers(int index, int count, int handlerNum)
        {
            Send("renrelia_social_queryFollowers_onMembersReceive", handlerNum, Counted(Page(following.Where(p => p.Item2 == memberNo).Select(p => p.Item1), index, count)), Result());
        }
        public static void renrelia_social_queryMembersRecommended(int gameNo, int index, int count, int handlerNum)
        {
            Send("renrelia_social_queryMembersRecommended_onMembersReceive", handlerNum, Counted(Page(members.Keys.Where(no => no != memberNo).Except(Following(memberNo)), index, count)), Result());
        }
        public static void renrelia_social_queryMembersWithNickname(string nickname, int index, int count, int handlerNum)
        {
            Send("renrelia_social_queryMembersWithNickname_onMembersReceive", handlerNum,
                 Counted(Page(members.Where(kv => ((string)kv.Value["Nickname"]).Contains(nickname ?? string.Empty)).Select(kv => kv.Key), index, count)), Result());
        }
        public static void renrelia_social_queryMembersPlayedGame(int gameNo, int index, int count, int handlerNum) { Send("renrelia_social_queryMembersPlayedGame_onMembersReceive", handlerNum, Counted(Page(firstPlayed.Keys, index, count)), Result()); }
        public static void renrelia_social_queryFollowingMembersPlayedGame(int gameNo, int index, int count, int handlerNum) { Send("renrelia_social_queryFollowingMembersPlayedGame_onMembersReceive", handlerNum, Counted(Page(Following(memberNo).Where(firstPlayed.ContainsKey), index, count)), Result()); }
        public static void renrelia_social_queryFollowingMemberIDs(int idpCode, int index, int count, int handlerNum)
        {
            List<long> nos = Page(Following(memberNo), index, count).ToList();
            Send("renrelia_social_queryFollowingMemberIDs_onMemberIDsReceive", handlerNum, Counted(nos), Counted(nos.Select(no => IdpIdOf(no) ?? string.Empty)), Result());
        }
        public static void renrelia_social_sendRecommendingSMS(string senderPhoneNo, string receiverPhoneNo, string receiverName, int handlerNum) { Send("renrelia_social_sendRecommendingSMS_onSMSSend", handlerNum, Result()); }
        public static void renrelia_social_sendRecommendingEmail(string senderEmail, string receiverEmail, int handlerNum) { Send("renrelia_social_sendRecommendingEmail_onEmailSend", handlerNum, Result()); }

        // ---- mates ----

        // A relation from one member to another: RelationCode (0 mate, 1 proposed, 2 proposal blocked, 3 blocked).
        static readonly Dictionary<Tuple<long, long>, int> relations = new Dictionary<Tuple<long, long>, int>();
        static readonly HashSet<Tuple<long, long>> amigoFollowers = new HashSet<Tuple<long, long>>();
        static readonly Dictionary<long, long> socialPoints = new Dictionary<long, long>();
        static readonly Dictionary<long, string> extraData = new Dictionary<long, string>();

        static int Relation(long from, long to)
        {
            int code;
            return relations.TryGetValue(Tuple.Create(from, to), out code) ? code : 4;     // RELATION_NONE
        }

        static List<long> Related(long from, int code) { return relations.Where(kv => kv.Key.Item1 == from && kv.Value == code).Select(kv => kv.Key.Item2).ToList(); }

        /// <summary>Applies a change to each member's relation and answers each with its RelationResultType.</summary>
        static void Relate(string reply, long[] memberNos, int handlerNum, Func<long, int> change)
        {
            Send(reply, handlerNum, Counted(memberNos ?? new long[0], no => new object[] { memberNo, no, change(no) }), Result());
        }

        static int Set(long from, long to, int code) { relations[Tuple.Create(from, to)] = code; return 0; }
        static int Drop(long from, long to) { relations.Remove(Tuple.Create(from, to)); return 0; }

        public static void renrelia_amigo_proposeMates(long[] memberNos, int handlerNum)
        {
            Relate("renrelia_amigo_proposeMates_onReceive", memberNos, handlerNum, no =>
                Relation(memberNo, no) == 0 ? 5 : Relation(memberNo, no) == 1 ? 3 : Relation(no, memberNo) >= 2 && Relation(no, memberNo) <= 3 ? 4 : Set(memberNo, no, 1));
        }
        public static void renrelia_amigo_acceptMates(long[] memberNos, int handlerNum)
        {
            Relate("renrelia_amigo_acceptMates_onReceive", memberNos, handlerNum, no => Relation(no, memberNo) == 0 ? 2 : Set(no, memberNo, 0) + Set(memberNo, no, 0));
        }
        public static void renrelia_amigo_rejectMates(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_rejectMates_onReceive", memberNos, handlerNum, no => Drop(no, memberNo)); }
        public static void renrelia_amigo_dismissMates(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_dismissMates_onReceive", memberNos, handlerNum, no => Drop(no, memberNo) + Drop(memberNo, no)); }
        public static void renrelia_amigo_deleteMatesProposal(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_deleteMatesProposal_onReceive", memberNos, handlerNum, no => Drop(memberNo, no)); }
        public static void renrelia_amigo_blockMates(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_blockMates_onReceive", memberNos, handlerNum, no => Relation(memberNo, no) == 3 ? 4 : Set(memberNo, no, 3)); }
        public static void renrelia_amigo_blockProposalMates(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_blockProposalMates_onReceive", memberNos, handlerNum, no => Drop(no, memberNo) + Set(memberNo, no, 2)); }
        public static void renrelia_amigo_cancelBlockMates(long[] memberNos, int handlerNum) { Relate("renrelia_amigo_cancelBlockMates_onReceive", memberNos, handlerNum, no => Drop(memberNo, no)); }
        public static void renrelia_amigo_requestSetFollowers(long[] memberNos, int handlerNum)
        {
            Relate("renrelia_amigo_requestSetFollowers_onReceive", memberNos, handlerNum, no => amigoFollowers.Add(Tuple.Create(memberNo, no)) ? 0 : 3);
        }
        public static void renrelia_amigo_dismissFollowers(long[] memberNos, int handlerNum)
        {
            Relate("renrelia_amigo_dismissFollowers_onReceive", memberNos, handlerNum, no => amigoFollowers.Remove(Tuple.Create(memberNo, no)) ? 0 : 1);
        }

        static void Count(string reply, long count, int handlerNum) { Send(reply, handlerNum, count, Result()); }
        static void List(string reply, IEnumerable<long> all, long index, long count, int handlerNum) { Send(reply, handlerNum, Counted(Page(all, (int)index, (int)count)), Result()); }

        /// <summary>ProposedType position: 0 proposed by me, 1 proposed to me.</summary>
        static List<long> Proposed(int proposedType)
        {
            return proposedType == 0 ? Related(memberNo, 1) : relations.Where(kv => kv.Key.Item2 == memberNo && kv.Value == 1).Select(kv => kv.Key.Item1).ToList();
        }

        public static void renrelia_amigo_queryProposedMatesCount(int proposedType, int handlerNum) { Count("renrelia_amigo_queryProposedMatesCount_onReceive", Proposed(proposedType).Count, handlerNum); }
        public static void renrelia_amigo_queryProposedMates(int proposedType, long index, long count, int handlerNum) { List("renrelia_amigo_queryProposedMates_onReceive", Proposed(proposedType), index, count, handlerNum); }
        public static void renrelia_amigo_queryAmigoMatesCount(int handlerNum) { Count("renrelia_amigo_queryAmigoMatesCount_onReceive", Related(memberNo, 0).Count, handlerNum); }
        public static void renrelia_amigo_queryAmigoMates(long index, long count, int handlerNum) { List("renrelia_amigo_queryAmigoMates_onReceive", Related(memberNo, 0), index, count, handlerNum); }
        public static void renrelia_amigo_queryAmigoBlockingMembersCount(int handlerNum) { Count("renrelia_amigo_queryAmigoBlockingMembersCount_onReceive", Related(memberNo, 3).Count, handlerNum); }
        public static void renrelia_amigo_queryAmigoBlockingMembers(long index, long count, int handlerNum) { List("renrelia_amigo_queryAmigoBlockingMembers_onReceive", Related(memberNo, 3), index, count, handlerNum); }
        public static void renrelia_amigo_queryMatesLimitCount(int handlerNum) { Count("renrelia_amigo_queryMatesLimitCount_onReceive", 100L, handlerNum); }

        /// <summary>FollowingType position: 0 whom I follow, 1 who follows me.</summary>
        static List<long> AmigoFollowing(int followingType)
        {
            return amigoFollowers.Where(p => followingType == 0 ? p.Item1 == memberNo : p.Item2 == memberNo).Select(p => followingType == 0 ? p.Item2 : p.Item1).ToList();
        }

        public static void renrelia_amigo_queryFollowingCount(int followingType, int handlerNum) { Count("renrelia_amigo_queryFollowingCount_onReceive", AmigoFollowing(followingType).Count, handlerNum); }
        public static void renrelia_amigo_queryFollowingList(int followingType, long index, long count, int handlerNum) { List("renrelia_amigo_queryFollowingList_onReceive", AmigoFollowing(followingType), index, count, handlerNum); }

        static void Relations(string reply, IEnumerable<long> nos, int handlerNum)
        {
            Send(reply, handlerNum, Counted(nos.ToList(), no => new object[] { string.Empty, memberNo, no, Relation(memberNo, no), 0L, string.Empty, Now() }), Result());
        }

        public static void renrelia_amigo_queryRelations(long[] memberNos, int handlerNum) { Relations("renrelia_amigo_queryRelations_onReceive", memberNos ?? new long[0], handlerNum); }
        public static void renrelia_amigo_queryRelationsAll(long[] memberNos, int handlerNum)
        {
            Relations("renrelia_amigo_queryRelationsAll_onReceive", (memberNos ?? new long[0]).Concat(relations.Keys.Where(k => k.Item1 == memberNo).Select(k => k.Item2)).Distinct(), handlerNum);
        }

        /// <summary>SocialPointType position: 0 adds, 1 sets.</summary>
        public static void renrelia_amigo_requestSetSocialPoint(int socialPointType, long memberNo, long socialPoint, int handlerNum)
        {
            long now;
            socialPoints.TryGetValue(memberNo, out now);
            socialPoints[memberNo] = socialPointType == 0 ? now + socialPoint : socialPoint;
            Send("renrelia_amigo_requestSetSocialPoint_onResult", handlerNum, Result());
        }

        public static void renrelia_amigo_querySocialPoint(long memberNo, int handlerNum)
        {
            long points;
            socialPoints.TryGetValue(memberNo, out points);
            Send("renrelia_amigo_querySocialPoint_onReceive", handlerNum, points, Result());
        }

        public static void renrelia_amigo_requestSetExtraData(long memberNo, string extraData, int handlerNum)
        {
            RENRELIAUnityPluginActivity.extraData[memberNo] = extraData;
            Send("renrelia_amigo_requestSetExtraData_onResult", handlerNum, Result());
        }

        public static void renrelia_amigo_queryExtraData(long memberNo, int handlerNum)
        {
            string data;
            Send("renrelia_amigo_queryExtraData_onReceive", handlerNum, extraData.TryGetValue(memberNo, out data) ? data : string.Empty, Result());
        }

        public static void renrelia_amigo_requestAutoAddMates(long[] memberNos, int handlerNum)
        {
            foreach (long no in memberNos ?? new long[0]) { Set(memberNo, no, 0); Set(no, memberNo, 0); }
            Send("renrelia_amigo_requestAutoAddMates_onResult", handlerNum, Result());
        }

        // ---- Facebook and Twitter ----

        static bool facebookSignedIn, twitterSignedIn;

        static void Facebook(string reply, int handlerNum) { Send(reply, handlerNum, Result(facebookSignedIn ? 0 : 4105)); }
        static void Twitter(string reply, int handlerNum) { Send(reply, handlerNum, Result(twitterSignedIn ? 0 : 4105)); }

        public static void renrelia_facebook_login(bool force, int handlerNum) { facebookSignedIn = true; Facebook("renrelia_facebook_login_onLogin", handlerNum); }
        public static void renrelia_facebook_logout(int handlerNum) { Send("renrelia_facebook_logout_onLogout", handlerNum, Result()); facebookSignedIn = false; }
        public static void renrelia_facebook_verifyAuthentication(int handlerNum) { Facebook("renrelia_facebook_verifyAuthentication_onAuthenticationVerify", handlerNum); }
        public static void renrelia_facebook_feed(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int handlerNum)
        {
            facebookSignedIn |= doAuthentication;
            Facebook("renrelia_facebook_feed_onFeed", handlerNum);
        }
        public static void renrelia_facebook_feedByUI(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int handlerNum)
        {
            facebookSignedIn |= doAuthentication;
            Facebook("renrelia_facebook_feedByUI_onFeed", handlerNum);
        }
        public static void renrelia_facebook_uploadImagePath(bool doAuthentication, string message, string imagePath, int handlerNum) { facebookSignedIn |= doAuthentication; Facebook("renrelia_facebook_uploadImagePath_onImageUpload", handlerNum); }
        public static void renrelia_facebook_uploadImagePathByUI(bool doAuthentication, string message, string imagePath, int handlerNum) { facebookSignedIn |= doAuthentication; Facebook("renrelia_facebook_uploadImagePathByUI_onImageUpload", handlerNum); }
        public static void renrelia_facebook_uploadScreenShot(bool doAuthentication, string message, int handlerNum) { facebookSignedIn |= doAuthentication; Facebook("renrelia_facebook_uploadScreenShot_onImageUpload", handlerNum); }
        public static void renrelia_facebook_uploadScreenShotByUI(bool doAuthentication, string message, int handlerNum) { facebookSignedIn |= doAuthentication; Facebook("renrelia_facebook_uploadScreenShotByUI_onImageUpload", handlerNum); }
        public static void renrelia_facebook_requestUserName(string idCode, int handlerNum) { Send("renrelia_facebook_requestUserName_onUserNameReceive", handlerNum, "user " + idCode, Result()); }
        public static void renrelia_facebook_sendAppRequest(string[] fbIDs, string message, int handlerNum) { Facebook("renrelia_facebook_sendAppRequest_onAppRequestSend", handlerNum); }

        public static void renrelia_facebook_queryRENRELIAMemberNos(string[] fbIDs, int handlerNum)
        {
            Send("renrelia_facebook_queryRENRELIAMemberNos_onRENRELIAMemberNosReceive", handlerNum,
                 Counted((fbIDs ?? new string[0]).Select(id => New("facebookProfile", "FacebookId", id, "MemberNo", MemberForIdpId(id),
                     "MyFriend", friends.Any(f => f.Idp == 0 && f.Id == id)))), Result());
        }

        public static int renrelia_facebook_getOAuthInfo()
        {
            return New("oAuth20", "AccessToken", facebookSignedIn ? "fb-token-" + memberNo : string.Empty, "ConsumerKey", "stand-in",
                       "ConsumerSecret", string.Empty, "ServiceProvider", "FACEBOOK");
        }

        public static string renrelia_facebookProfile_getFacebookId(int facebookProfileNum) { return P<string>(facebookProfileNum); }
        public static long renrelia_facebookProfile_getMemberNo(int facebookProfileNum) { return P<long>(facebookProfileNum); }
        public static bool renrelia_facebookProfile_isMyFriend(int facebookProfileNum) { return P<bool>(facebookProfileNum); }
        public static string renrelia_facebookProfile_toString(int facebookProfileNum) { return Describe(facebookProfileNum); }

        public static string renrelia_oAuth20_getAccessToken(int oAuth20Num) { return P<string>(oAuth20Num); }
        public static string renrelia_oAuth20_getConsumerKey(int oAuth20Num) { return P<string>(oAuth20Num); }
        public static string renrelia_oAuth20_getConsumerSecret(int oAuth20Num) { return P<string>(oAuth20Num); }
        public static string renrelia_oAuth20_getServiceProvider(int oAuth20Num) { return P<string>(oAuth20Num); }
        public static bool renrelia_oAuth20_hasAccessToken(int oAuth20Num) { return Value<string>(oAuth20Num, "AccessToken").Length > 0; }

        public static void renrelia_twitter_login(bool force, int handlerNum) { twitterSignedIn = true; Twitter("renrelia_twitter_login_onLogin", handlerNum); }
        public static void renrelia_twitter_logout(int handlerNum) { Send("renrelia_twitter_logout_onLogout", handlerNum, Result()); twitterSignedIn = false; }
        public static void renrelia_twitter_verifyAuthentication(int handlerNum) { Twitter("renrelia_twitter_verifyAuthentication_onAuthenticationVerify", handlerNum); }
        public static void renrelia_twitter_feed(bool doAuthentication, string message, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feed_onFeed", handlerNum); }
        public static void renrelia_twitter_feedByUI(bool doAuthentication, string message, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feedByUI_onFeed", handlerNum); }
        public static void renrelia_twitter_feedImagePath(bool doAuthentication, string message, string imagePath, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feedImagePath_onFeed", handlerNum); }
        public static void renrelia_twitter_feedImagePathByUI(bool doAuthentication, string message, string imagePath, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feedImagePathByUI_onFeed", handlerNum); }
        public static void renrelia_twitter_feedScreenShot(bool doAuthentication, string message, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feedScreenShot_onFeed", handlerNum); }
        public static void renrelia_twitter_feedScreenShotByUI(bool doAuthentication, string message, int handlerNum) { twitterSignedIn |= doAuthentication; Twitter("renrelia_twitter_feedScreenShotByUI_onFeed", handlerNum); }
        public static void renrelia_twitter_requestUserName(string idCode, int handlerNum) { Send("renrelia_twitter_requestUserName_onUserNameReceive", handlerNum, "user " + idCode, Result()); }

        public static void renrelia_twitter_requestFriendList(string idCode, int handlerNum)
        {
            Send("renrelia_twitter_requestFriendList_onFriendListReceive", handlerNum, Counted(Following(memberNo)), Result());
        }

        /// <summary>The ids, then their user names, then their screen names.</summary>
        public static void renrelia_twitter_requestFriendInfos(long[] idCodes, int handlerNum)
        {
            long[] ids = idCodes ?? new long[0];
            Send("renrelia_twitter_requestFriendInfos_onFriendInfosReceive", handlerNum, Counted(ids), Counted(ids.Select(id => "user " + id)),
                 Counted(ids.Select(id => "@" + id)), Result());
        }

        // ---- game mail ----

        sealed class Mail
        {
            public long No, Sender, Receiver;
            public int ContentType;
            public string Content, SentDate, ReceivedDate = string.Empty;
            public bool RemovedBySender, RemovedByReceiver;
        }

        static readonly List<Mail> mails = new List<Mail>();
        static long nextMailNo;

        static int MailObject(Mail m)
        {
            return New("gameMail", "MailNo", m.No, "SenderMemberNo", m.Sender, "ReceiverMemberNo", m.Receiver, "ContentType", m.ContentType,
                       "Content", m.Content, "SentDate", m.SentDate, "ReceivedDate", m.ReceivedDate.Length > 0 ? m.ReceivedDate : m.SentDate,
                       "Reserved", string.Empty, "SenderAdmin", false, "ReceiverAdmin", false);
        }

        static Mail MailAt(int gameMailNum) { long no = Value<long>(gameMailNum, "MailNo"); return mails.FirstOrDefault(m => m.No == no); }

        /// <summary>Mailbox position: 0 outgoing, 1 incoming. A page of mails, newest first, and the mailbox's total.</summary>
        public static void renrelia_gameMail_loadGameMails(int contentType, int targetMailBox, string baseDate, int pageNo, int pageSize, bool updateReadenTime, int handlerNum)
        {
            List<Mail> box = mails.Where(m => m.ContentType == contentType && (targetMailBox == 0 ? m.Sender == memberNo && !m.RemovedBySender : m.Receiver == memberNo && !m.RemovedByReceiver))
                                  .OrderByDescending(m => m.No).ToList();
            List<Mail> page = box.Skip(Math.Max(0, pageNo - 1) * Math.Max(1, pageSize)).Take(Math.Max(1, pageSize)).ToList();
            if (updateReadenTime && targetMailBox == 1) foreach (Mail m in page.Where(m => m.ReceivedDate.Length == 0)) m.ReceivedDate = Now();
            Send("renrelia_gameMail_loadGameMails_onGameMailsLoad", handlerNum, Counted(page.Select(MailObject)), box.Count, Result());
        }

        public static void renrelia_gameMail_queryNewGameMailCount(int contentType, int handlerNum)
        {
            Send("renrelia_gameMail_queryNewGameMailCount_onGameMailCountReceive", handlerNum,
                 mails.Count(m => m.Receiver == memberNo && m.ContentType == contentType && m.ReceivedDate.Length == 0 && !m.RemovedByReceiver), Result());
        }

        public static void renrelia_gameMail_sendGameMail(long receiverMemberNo, int contentType, string content, int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : 0);
            int mail = -1;
            if (Succeeded(result))
            {
                Mail m = new Mail { No = nextMailNo++, Sender = memberNo, Receiver = receiverMemberNo, ContentType = contentType, Content = content ?? string.Empty, SentDate = Now() };
                mails.Add(m);
                mail = MailObject(m);
            }
            Send("renrelia_gameMail_sendGameMail_onGameMailSend", handlerNum, mail, result);
        }

        public static void renrelia_gameMail_removeGameMail(int gameMailNum, int targetMailBox, int handlerNum)
        {
            Mail m = MailAt(gameMailNum);
            if (m != null) { if (targetMailBox == 0) m.RemovedBySender = true; else m.RemovedByReceiver = true; }
            Send("renrelia_gameMail_removeGameMail_onGameMailRemove", handlerNum, Result(m == null ? 4099 : 0));
        }

        public static void renrelia_gameMail_modifyGameMail(int gameMailNum, int contentType, string content, int handlerNum)
        {
            Mail m = MailAt(gameMailNum);
            if (m != null) { m.ContentType = contentType; m.Content = content ?? string.Empty; }
            Send("renrelia_gameMail_modifyGameMail_onGameMailModify", handlerNum, Result(m == null ? 4099 : 0));
        }

        public static string renrelia_gameMail_getContent(int gameMailNum) { return P<string>(gameMailNum); }
        public static int renrelia_gameMail_getContentType(int gameMailNum) { return P<int>(gameMailNum); }
        public static long renrelia_gameMail_getMailNo(int gameMailNum) { return P<long>(gameMailNum); }
        public static string renrelia_gameMail_getReceivedDate(int gameMailNum) { return P<string>(gameMailNum); }
        public static long renrelia_gameMail_getReceiverMemberNo(int gameMailNum) { return P<long>(gameMailNum); }
        public static string renrelia_gameMail_getReserved(int gameMailNum) { return P<string>(gameMailNum); }
        public static long renrelia_gameMail_getSenderMemberNo(int gameMailNum) { return P<long>(gameMailNum); }
        public static string renrelia_gameMail_getSentDate(int gameMailNum) { return P<string>(gameMailNum); }
        public static bool renrelia_gameMail_isReceiverAdmin(int gameMailNum) { return P<bool>(gameMailNum); }
        public static bool renrelia_gameMail_isSenderAdmin(int gameMailNum) { return P<bool>(gameMailNum); }
        public static string renrelia_gameMail_toString(int gameMailNum) { return Describe(gameMailNum); }

        // ---- messages, packets and pushes ----

        sealed class Message
        {
            public long No, Sender, Receiver;
            public string Content, SentDate;
            public bool Read;
        }

        static readonly List<Message> messages = new List<Message>();
        static long nextMessageNo;
        static bool pushEnabled;

        static int MessageObject(Message m)
        {
            return New("message", "MessageNo", m.No, "SenderMemberNo", m.Sender, "ReceiverMemberNo", m.Receiver, "Content", m.Content,
                       "ContentType", 0, "SendedDate", m.SentDate, "SenderAdmin", false, "ReceiverAdmin", false);
        }

        /// <summary>A message to the member who is logged in here is received at once (the message listeners hear it).</summary>
        public static void renrelia_message_sendTextMessage(long memberNo, string text, int handlerNum)
        {
            Message m = new Message { No = nextMessageNo++, Sender = RENRELIAUnityPluginActivity.memberNo, Receiver = memberNo, Content = text ?? string.Empty, SentDate = Now() };
            messages.Add(m);
            Send("renrelia_message_sendTextMessage_onMessageSend", handlerNum, MessageObject(m), Result());
            if (memberNo == RENRELIAUnityPluginActivity.memberNo) Send("renrelia_message_addMessageReceiveListener_onMessageReceive", MessageObject(m));
        }

        /// <summary>Messages to the member from the given number on, at most count, oldest first; they count as read.</summary>
        public static void renrelia_message_loadMessagesFromMessageNo(long messageNo, int count, int handlerNum)
        {
            List<Message> page = messages.Where(m => m.Receiver == memberNo && m.No >= messageNo).OrderBy(m => m.No).Take(Math.Max(0, count)).ToList();
            foreach (Message m in page) m.Read = true;
            Send("renrelia_message_loadMessagesFromMessageNo_onMessagesLoad", handlerNum, Counted(page.Select(MessageObject)), Result());
        }

        public static void renrelia_message_queryNewMessageCount(int handlerNum) { Send("renrelia_message_queryNewMessageCount_onNewMessageCountReceive", handlerNum, messages.Count(m => m.Receiver == memberNo && !m.Read), Result()); }
        public static void renrelia_message_queryNewNoticeCount(int handlerNum) { Send("renrelia_message_queryNewNoticeCount_onNewNoticeCountReceive", handlerNum, 0, Result()); }

        /// <summary>A packet to the member who is logged in here arrives at once, Base64 on the wire (packet type, sender type, sender, data).</summary>
        public static void renrelia_message_sendPacket(long memberNo, int type, byte[] data, int handlerNum)
        {
            Send("renrelia_message_sendPacket_onPacketSend", handlerNum, Result());
            if (memberNo == RENRELIAUnityPluginActivity.memberNo)
                Send("renrelia_message_addPacketReceiveListener_onPacketReceive", type, 0, memberNo, Convert.ToBase64String(data ?? new byte[0]));
        }

        public static void renrelia_message_sendPushNotification(long memberNo, string message, string[] keys, string[] values, int handlerNum)
        {
            Send("renrelia_message_sendPushNotification_onPushNotificationSend", handlerNum, Result());
            if (memberNo == RENRELIAUnityPluginActivity.memberNo && pushEnabled)
            {
                List<object> pairs = new List<object> { "message", message ?? string.Empty };
                for (int i = 0; keys != null && values != null && i < Math.Min(keys.Length, values.Length); i++) { pairs.Add(keys[i]); pairs.Add(values[i]); }
                Send("renrelia_message_addPushNotificationReceiveListener_onPushNotificationReceive", pairs.Count / 2, pairs);
            }
        }

        public static void renrelia_message_setPushNotification(bool enable, int handlerNum)
        {
            pushEnabled = enable;
            Send("renrelia_message_setPushNotification_onPushNotificationSet", handlerNum, Result());
        }

        public static bool renrelia_message_isEnablePushNotification() { return pushEnabled; }

        public static string renrelia_message_getContent(int messageNum) { return P<string>(messageNum); }
        public static int renrelia_message_getContentType(int messageNum) { return P<int>(messageNum); }
        public static long renrelia_message_getMessageNo(int messageNum) { return P<long>(messageNum); }
        public static long renrelia_message_getReceiverMemberNo(int messageNum) { return P<long>(messageNum); }
        public static string renrelia_message_getSendedDate(int messageNum) { return P<string>(messageNum); }
        public static long renrelia_message_getSenderMemberNo(int messageNum) { return P<long>(messageNum); }
        public static bool renrelia_message_isReceiverAdmin(int messageNum) { return P<bool>(messageNum); }
        public static bool renrelia_message_isSenderAdmin(int messageNum) { return P<bool>(messageNum); }
        public static string renrelia_message_toString(int messageNum) { return Describe(messageNum); }

        // ---- rankings ----

        // Scores by ranking factor, then by member.
        static readonly Dictionary<int, Dictionary<long, Tuple<double, string>>> scores = new Dictionary<int, Dictionary<long, Tuple<double, string>>>();

        static Dictionary<long, Tuple<double, string>> Board(int factor)
        {
            Dictionary<long, Tuple<double, string>> board;
            if (!scores.TryGetValue(factor, out board)) scores[factor] = board = new Dictionary<long, Tuple<double, string>>();
            return board;
        }

        static int RankingObject(int factor)
        {
            return New("ranking", "Factor", factor, "Name", "ranking " + factor, "Periods", "4$0$1$2$3$", "ResetTime", "000000", "Unit", "point");
        }

        /// <summary>The board in order, each with its grade (1 is the top).</summary>
        static List<Tuple<long, double, string, int>> Ranked(int factor)
        {
            return Board(factor).OrderByDescending(kv => kv.Value.Item1).Select((kv, i) => Tuple.Create(kv.Key, kv.Value.Item1, kv.Value.Item2, i + 1)).ToList();
        }

        static int ScoreObject(Tuple<long, double, string, int> s)
        {
            return New("score", "MemberNo", s.Item1, "Score", s.Item2, "ExtraData", s.Item3, "Grade", s.Item4, "ChangeGrade", 0);
        }

        public static void renrelia_rr(int key, double score, int factor, string extraData, int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : 0);
            if (Succeeded(result)) Board(factor)[memberNo] = Tuple.Create(score, extraData ?? string.Empty);
            Send("renrelia_ranking_reportRankingScore_onRankingReport", handlerNum, result);
        }

        /// <summary>The rankings of the game (each factor with a score), then the representative factor and period.</summary>
        public static void renrelia_ranking_loadRankings(int gameNo, int handlerNum)
        {
            List<int> factors = scores.Keys.OrderBy(f => f).ToList();
            Send("renrelia_ranking_loadRankings_onRankingsLoad", handlerNum, Counted(factors.Select(RankingObject)), factors.FirstOrDefault(), 3, Result());
        }

        public static void renrelia_ranking_loadRanking(int gameNo, int factor, int handlerNum) { Send("renrelia_ranking_loadRanking_onRankingLoad", handlerNum, RankingObject(factor), Result()); }

        public static void renrelia_ranking_queryScores(long memberNo, int gameNo, int[] rankingFactors, int[] rankingPeriods, int handlerNum)
        {
            List<int> found = (rankingFactors ?? new int[0]).SelectMany(f => Ranked(f).Where(s => s.Item1 == memberNo)).Select(ScoreObject).ToList();
            Send("renrelia_ranking_queryScores_onScoresReceive", handlerNum, Counted(found), Result());
        }

        /// <summary>The member's own score (-1 for none), then the scope's page.</summary>
        static void ByScope(string reply, int rankingNum, IEnumerable<long> scope, int index, int count, int handlerNum)
        {
            List<Tuple<long, double, string, int>> ranked = Ranked(Value<int>(rankingNum, "Factor"));
            Tuple<long, double, string, int> mine = ranked.FirstOrDefault(s => s.Item1 == memberNo);
            IEnumerable<Tuple<long, double, string, int>> page = ranked.Where(s => scope == null || scope.Contains(s.Item1)).Skip(Math.Max(0, index));
            if (count > 0) page = page.Take(count);
            Send(reply, handlerNum, mine == null ? -1 : ScoreObject(mine), Counted(page.Select(ScoreObject)), Result());
        }

        /// <summary>RankingScope position: 0 everyone, 1 friends (the followed members and the member).</summary>
        static IEnumerable<long> Scope(int scope) { return scope == 0 ? null : Following(memberNo).Concat(new[] { memberNo }).ToList(); }

        public static void renrelia_ranking_queryScoresByScope(int rankingNum, int scope, int period, int index, int count, int handlerNum) { ByScope("renrelia_ranking_queryScoresByScope_onScoresReceive", rankingNum, Scope(scope), index, count, handlerNum); }
        public static void renrelia_ranking_queryPreviousScoresByScope(int rankingNum, int scope, int period, int index, int count, int handlerNum) { ByScope("renrelia_ranking_queryPreviousScoresByScope_onScoresReceive", rankingNum, Scope(scope), index, count, handlerNum); }
        public static void renrelia_ranking_queryScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int handlerNum) { ByScope("renrelia_ranking_queryScoresByScopeInMembers_onScoresReceive", rankingNum, memberNos ?? new long[0], index, count, handlerNum); }
        public static void renrelia_ranking_queryPreviousScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int handlerNum) { ByScope("renrelia_ranking_queryPreviousScoresByScopeInMembers_onScoresReceive", rankingNum, memberNos ?? new long[0], index, count, handlerNum); }

        /// <summary>The scores ranked just above and below the member.</summary>
        static void Around(string reply, int rankingNum, long member, int upCount, int downCount, int handlerNum)
        {
            List<Tuple<long, double, string, int>> ranked = Ranked(Value<int>(rankingNum, "Factor"));
            int at = ranked.FindIndex(s => s.Item1 == member);
            IEnumerable<Tuple<long, double, string, int>> near = at < 0 ? Enumerable.Empty<Tuple<long, double, string, int>>()
                : ranked.Skip(Math.Max(0, at - upCount)).Take(at - Math.Max(0, at - upCount) + 1 + downCount);
            Send(reply, handlerNum, Counted(near.Select(ScoreObject)), Result());
        }

        public static void renrelia_ranking_queryScoresAroundMemberNo(int rankingNum, long memberNo, int period, int upCount, int downCount, int handlerNum) { Around("renrelia_ranking_queryScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, upCount, downCount, handlerNum); }
        public static void renrelia_ranking_queryPreviousScoresAroundMemberNo(int rankingNum, long memberNo, int period, int upCount, int downCount, int handlerNum) { Around("renrelia_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, upCount, downCount, handlerNum); }

        public static int renrelia_ranking_getFactor(int rankingNum) { return P<int>(rankingNum); }
        public static string renrelia_ranking_getName(int rankingNum) { return P<string>(rankingNum); }
        public static string renrelia_ranking_getPeriods(int rankingNum) { return P<string>(rankingNum); }
        public static string renrelia_ranking_getResetTime(int rankingNum) { return P<string>(rankingNum); }
        public static string renrelia_ranking_getUnit(int rankingNum) { return P<string>(rankingNum); }
        public static string renrelia_ranking_getResetDate(int rankingNum, int rankingPeriod) { return DateTime.UtcNow.Date.AddDays(1).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture); }
        public static string renrelia_ranking_toString(int rankingNum) { return Describe(rankingNum); }

        public static int renrelia_score_getChangeGrade(int scoreNum) { return P<int>(scoreNum); }
        public static string renrelia_score_getExtraData(int scoreNum) { return P<string>(scoreNum); }
        public static int renrelia_score_getGrade(int scoreNum) { return P<int>(scoreNum); }
        public static long renrelia_score_getMemberNo(int scoreNum) { return P<long>(scoreNum); }
        public static double renrelia_score_getScore(int scoreNum) { return P<double>(scoreNum); }
        public static string renrelia_score_toString(int scoreNum) { return Describe(scoreNum); }

        // ---- achievements ----

        static readonly Dictionary<long, HashSet<string>> achieved = new Dictionary<long, HashSet<string>>();
        const int AchievementScore = 10;

        static HashSet<string> Achieved(long member)
        {
            HashSet<string> set;
            if (!achieved.TryGetValue(member, out set)) achieved[member] = set = new HashSet<string>();
            return set;
        }

        /// <summary>Every achievement reported in the game (each worth the same score), and the member's totals.</summary>
        public static void renrelia_achievement_loadAchievements(int gameNo, long memberNo, int handlerNum)
        {
            List<string> all = achieved.Values.SelectMany(s => s).Distinct().OrderBy(id => id).ToList();
            HashSet<string> mine = Achieved(memberNo);
            Send("renrelia_achievement_loadAchievements_onAchievementsLoad", handlerNum,
                 Counted(all.Select(id => New("achievement", "AchievementID", id, "Title", id, "Detail", string.Empty, "Score", AchievementScore,
                     "AchievedIconURL", "https://image.invalid/achievement/" + id + ".png", "UnachievedIconURL", "https://image.invalid/achievement/" + id + "_off.png",
                     "Achieved", mine.Contains(id)))),
                 all.Count * AchievementScore, all.Count, mine.Count * AchievementScore, mine.Count, Result());
        }

        public static void renrelia_achievement_loadAchievedInfo(int gameNo, long memberNo, int handlerNum)
        {
            Send("renrelia_achievement_loadAchievedInfo_onAchievedInfoLoad", handlerNum, Achieved(memberNo).Count * AchievementScore, Achieved(memberNo).Count, Result());
        }

        public static void renrelia_achievement_reportAchievement(string achievementID, int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : string.IsNullOrEmpty(achievementID) ? 4099 : 0);
            if (Succeeded(result)) Achieved(memberNo).Add(achievementID);
            Send("renrelia_achievement_reportAchievement_onAchievementReport", handlerNum, result);
        }

        public static string renrelia_achievement_getAchievedIconURL(int achievementNum) { return P<string>(achievementNum); }
        public static string renrelia_achievement_getAchievementID(int achievementNum) { return P<string>(achievementNum); }
        public static string renrelia_achievement_getDetail(int achievementNum) { return P<string>(achievementNum); }
        public static int renrelia_achievement_getScore(int achievementNum) { return P<int>(achievementNum); }
        public static string renrelia_achievement_getTitle(int achievementNum) { return P<string>(achievementNum); }
        public static string renrelia_achievement_getUnachievedIconURL(int achievementNum) { return P<string>(achievementNum); }
        public static bool renrelia_achievement_isAchieved(int achievementNum) { return P<bool>(achievementNum); }
        public static string renrelia_achievement_toString(int achievementNum) { return Describe(achievementNum); }

        // ---- the game catalogue and play logs ----

        static int GameObject(int no)
        {
            return New("game", "GameNo", no, "GameID", no == gameNo ? gameId : "game" + no, "GameName", no == gameNo ? gameId : "game" + no,
                       "AdminMemberNo", 0L, "BundleID", "com.renrelia.game" + no, "CustomURL", "game" + no + "://", "GameIconURL", "https://image.invalid/game/" + no + ".png",
                       "RedirectionURL", string.Empty, "StatusCode", "OPEN", "Installed", no == gameNo, "Supported", true);
        }

        public static void renrelia_game_loadGames(int index, int count, int handlerNum)
        {
            Send("renrelia_game_loadGames_onGamesLoad", handlerNum, Counted(index > 0 || count == 0 ? new int[0] : new[] { gameNo }, no => GameObject(no)), Result());
        }

        public static void renrelia_game_loadGames(int[] gameNos, int handlerNum)
        {
            Send("renrelia_game_loadGames_onGamesLoad", handlerNum, Counted(gameNos ?? new int[0], no => GameObject(no)), Result());
        }

        public static long renrelia_game_getAdminMemberNo(int gameNum) { return P<long>(gameNum); }
        public static string renrelia_game_getBundleID(int gameNum) { return P<string>(gameNum); }
        public static string renrelia_game_getCustomURL(int gameNum) { return P<string>(gameNum); }
        public static string renrelia_game_getGameID(int gameNum) { return P<string>(gameNum); }
        public static string renrelia_game_getGameIconURL(int gameNum) { return P<string>(gameNum); }
        public static string renrelia_game_getGameName(int gameNum) { return P<string>(gameNum); }
        public static int renrelia_game_getGameNo(int gameNum) { return P<int>(gameNum); }
        public static string renrelia_game_getRedirectionURL(int gameNum) { return P<string>(gameNum); }
        public static string renrelia_game_getStatusCode(int gameNum) { return P<string>(gameNum); }
        public static bool renrelia_game_isInstalled(int gameNum) { return P<bool>(gameNum); }
        public static bool renrelia_game_isSupported(int gameNum) { return P<bool>(gameNum); }
        public static bool renrelia_game_launchApp(int gameNum, string requesterURI) { return Value<bool>(gameNum, "Installed"); }
        public static bool renrelia_game_launchAppOrStore(int gameNum, string requesterURI) { return At(gameNum) != null; }
        public static bool renrelia_game_launchStore(int gameNum, string requesterURI) { return At(gameNum) != null; }
        public static string renrelia_game_toString(int gameNum) { return Describe(gameNum); }

        /// <summary>The member has played this game (since the first login here); others not.</summary>
        public static void renrelia_gameLog_loadGameLogs(int[] gameNos, long memberNo, int handlerNum)
        {
            Send("renrelia_gameLog_loadGameLogs_onGameLogsLoad", handlerNum,
                 Counted((gameNos ?? new int[0]).Where(no => no == gameNo && firstPlayed.ContainsKey(memberNo)),
                         no => New("gameLog", "GameNo", no, "FirstPlayedDate", firstPlayed[memberNo], "LastPlayedDate", Now())), Result());
        }

        public static string renrelia_gameLog_getFirstPlayedDate(int gameLogNum) { return P<string>(gameLogNum); }
        public static int renrelia_gameLog_getGameNo(int gameLogNum) { return P<int>(gameLogNum); }
        public static string renrelia_gameLog_getLastPlayedDate(int gameLogNum) { return P<string>(gameLogNum); }
        public static string renrelia_gameLog_toString(int gameLogNum) { return Describe(gameLogNum); }

        // ---- per-member storage ----

        static readonly Dictionary<long, Dictionary<string, string>> storage = new Dictionary<long, Dictionary<string, string>>();

        static Dictionary<string, string> Storage(long member)
        {
            Dictionary<string, string> s;
            if (!storage.TryGetValue(member, out s)) storage[member] = s = new Dictionary<string, string>();
            return s;
        }

        static object[] Stored(long member, string[] keys)
        {
            return Counted((keys ?? new string[0]).Where(k => Storage(member).ContainsKey(k)), k => new object[] { k, Storage(member)[k] });
        }

        public static void renrelia_memberDataStorage_loadMemberData(string[] keys, int handlerNum) { Send("renrelia_memberDataStorage_loadMemberData_onMemberDataLoad", handlerNum, Stored(memberNo, keys), Result()); }
        public static void renrelia_memberDataStorage_loadMemberDataFromMemberNo(long memberNo, string[] keys, int handlerNum) { Send("renrelia_memberDataStorage_loadMemberDataFromMemberNo_onMemberDataLoad", handlerNum, Stored(memberNo, keys), Result()); }

        public static void renrelia_memberDataStorage_saveMemberData(string[] keys, string[] values, int handlerNum)
        {
            for (int i = 0; keys != null && values != null && i < Math.Min(keys.Length, values.Length); i++) Storage(memberNo)[keys[i]] = values[i];
            Send("renrelia_memberDataStorage_saveMemberData_onMemberDataSave", handlerNum, Result());
        }

        public static void renrelia_memberDataStorage_removeMemberData(string[] keys, int handlerNum)
        {
            foreach (string k in keys ?? new string[0]) Storage(memberNo).Remove(k);
            Send("renrelia_memberDataStorage_removeMemberData_onMemberDataRemove", handlerNum, Result());
        }

        // ---- promotions (none is running) and analytics ----

        public static bool renrelia_cgp_checkPromotion(int handlerNum) { Send("renrelia_cgp_checkPromotion_onCheckPromotion", handlerNum, 0, Result()); return true; }
        public static bool renrelia_cgp_checkPromotionMap(int handlerNum) { Send("renrelia_cgp_checkPromotion_onCheckPromotionMap", handlerNum, 0, Result()); return true; }
        public static int renrelia_cgp_getPromotionInfo() { return -1; }
        public static string renrelia_cgp_getPromotionInfoWithShapeType(int shapeType) { return "0$"; }
        public static bool renrelia_cgp_launchPromotion() { return false; }
        public static bool renrelia_cgp_launchPromotion(int promotionItemNum) { return false; }
        public static bool renrelia_cgp_completePromotion() { return false; }
        public static bool renrelia_cgp_completePromotion(int promotionItemNum) { return false; }
        public static bool renrelia_cgp_completeInstallPromotion() { return false; }
        public static bool renrelia_cgp_completeInstallPromotion(int promotionItemNum) { return false; }
        public static bool renrelia_cgp_launchPromotionListInWeb() { return true; }
        public static void renrelia_cgp_sendCustomData(string key, long value, int handlerNum) { Send("renrelia_cgp_sendCustomData_onSendCustomData", handlerNum, Result()); }

        public static string renrelia_promotionInfo_getBubbleText(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getBubbleText_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getButtonUrl(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getButtonUrl_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getEventUrl(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getEventUrl_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getPromotionBannerLandUrl(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getPromotionBannerLandUrl_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getPromotionBannerPortUrl(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getPromotionBannerPortUrl_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static int renrelia_promotionInfo_getPromotionId(int promotionInfoNum) { return P<int>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getRewardCode(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static string renrelia_promotionInfo_getRewardCode_install(int promotionInfoNum) { return P<string>(promotionInfoNum); }
        public static int renrelia_promotionInfo_getRewardValue(int promotionInfoNum) { return P<int>(promotionInfoNum); }
        public static int renrelia_promotionInfo_getRewardValue_install(int promotionInfoNum) { return P<int>(promotionInfoNum); }
        public static int renrelia_promotionInfo_getTypeCode(int promotionInfoNum) { return P<int>(promotionInfoNum); }
        public static string renrelia_promotionInfo_toString(int promotionInfoNum) { return Describe(promotionInfoNum); }
        public static string renrelia_promotionItem_getBubbleText(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static string renrelia_promotionItem_getButtonUrl(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static string renrelia_promotionItem_getEventUrl(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static string renrelia_promotionItem_getPromotionBannerLandUrl(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static string renrelia_promotionItem_getPromotionBannerPortUrl(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static int renrelia_promotionItem_getPromotionId(int promotionItemNum) { return P<int>(promotionItemNum); }
        public static int renrelia_promotionItem_getPromotionType(int promotionItemNum) { return P<int>(promotionItemNum); }
        public static string renrelia_promotionItem_getRewardCode(int promotionItemNum) { return P<string>(promotionItemNum); }
        public static int renrelia_promotionItem_getRewardValue(int promotionItemNum) { return P<int>(promotionItemNum); }
        public static int renrelia_promotionItem_getTypeCode(int promotionItemNum) { return P<int>(promotionItemNum); }
        public static string renrelia_promotionItem_toString(int promotionItemNum) { return Describe(promotionItemNum); }

        /// <summary>What the game reported to analytics and crash reporting, in order (for tests).</summary>
        public static readonly List<string> Reports = new List<string>();

        public static void renrelia_bip_reportGameMetaInfo(string type, string[] keys, string[] values, int handlerNum)
        {
            Reports.Add("meta " + type + " " + string.Join(",", (keys ?? new string[0]).Zip(values ?? new string[0], (k, v) => k + "=" + v)));
            Send("renrelia_bip_reportGameMetaInfo_onGameMetaInfoReport", handlerNum, Result());
        }
        public static void renrelia_bip_reportInflowStep(int step, int handlerNum) { Reports.Add("inflow " + step); Send("renrelia_bip_reportInflowStep_onInflowStepReport", handlerNum, Result()); }
        public static void renrelia_bip_reportConnectedInfo(int handlerNum) { Reports.Add("connected"); Send("renrelia_bip_reportConnectedInfo_onConnectedInfoReport", handlerNum, Result()); }
        public static void renrelia_bip_reportNeloLog(int neloLogLevel, string stabilityCode, string message, string errorCode, string location) { Reports.Add("nelo " + neloLogLevel + " " + message); }
        public static void renrelia_bip_reportNeloLogMessage(int neloLogLevel, string message) { Reports.Add("nelo " + neloLogLevel + " " + message); }
        public static void renrelia_bip_reportNeloStabilityIndex(int neloLogLevel, string stabilityCode, string errorCode) { Reports.Add("stability " + stabilityCode + " " + errorCode); }

        static void ResetSocial()
        {
            members.Clear();
            idpMembers.Clear();
            nextIdpMember = 2000000001L;
            friends.Clear();
            following.Clear();
            blocking.Clear();
            relations.Clear();
            amigoFollowers.Clear();
            socialPoints.Clear();
            extraData.Clear();
            facebookSignedIn = twitterSignedIn = false;
            mails.Clear();
            nextMailNo = 1;
            messages.Clear();
            nextMessageNo = 1;
            pushEnabled = false;
            scores.Clear();
            achieved.Clear();
            storage.Clear();
            Reports.Clear();
            firstPlayed.Clear();
        }

        /// <summary>The members who logged in to this game, with the date of their first login: they have played it.</summary>
        static readonly Dictionary<long, string> firstPlayed = new Dictionary<long, string>();

        /// <summary>A member's login here: this game becomes its recent game, and it has played it from its first login.</summary>
        static void Played(long no)
        {
            if (!firstPlayed.ContainsKey(no)) firstPlayed[no] = Now();
            Member(no)["RecentPlayedGameNo"] = gameNo;
        }

        /// <summary>RENRELIARelationType position from one member to another: 2 blocked, 1 followed, else 0.</summary>
        static int RelationType(long from, long to)
        {
            return blocking.Contains(Tuple.Create(from, to)) ? 2 : following.Contains(Tuple.Create(from, to)) ? 1 : 0;
        }
    }
}
