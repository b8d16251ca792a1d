/*
 * Gives the game static entry points for its social graph: following and blocking members, paged
 * member and friend queries, id lookups and recommendation messages. Each request method, directly
 * or through the LoadFriends overload, takes one path. It logs a debug line and registers its
 * callback with RENRELIACallbackHandler to get a handler number. It then copies any list into an
 * array and calls a same-named renrelia_social_ wrapper, which hands its own name and the
 * arguments to RENRELIAAndroidManager.CallStatic. No method returns a value, and answers come back
 * only through the callback interfaces declared here.
 */
using System;
using System.Collections.Generic;
using EVDANO.Renrelia;

/// <summary>
/// All members are static and the class holds no fields, so it only groups the callback types, the
/// request methods and their native wrappers.
/// </summary>
public class RENRELIASocial {

/// <summary>
/// Only the integer value travels, because LoadFriends casts it. GOOGLE and GOOGLE_PLUS therefore
/// both send 1, and ADFB and FACEBOOK both send 0.
/// </summary>
public enum GlobalIdp: int
{
    FACEBOOK = 0,
    GOOGLE_PLUS = 1,
    APPLE_GAMECENTER = 2,
    // Names the sample screens use: Google, the platform's own global id, and Facebook by its ad name.
    GOOGLE = GOOGLE_PLUS,
    /// <summary>
    /// GLOBAL_ID is the one value without a second name; it sends 3.
    /// </summary>
    GLOBAL_ID = 3,
    ADFB = FACEBOOK
}
			



/// <summary>
/// The follow and block callbacks receive a member list as well as the result, while the unfollow
/// and unblock callbacks below receive only the result.
/// </summary>
public interface RENRELIAFollowMembersCB {
    void OnMembersFollow(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIABlockMembersCB {
    void OnMembersBlock(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAUnfollowMembersCB {
    void OnMembersUnfollow(RENRELIAResult result);
}

public interface RENRELIAUnblockMembersCB {
    void OnMembersUnblock(RENRELIAResult result);
}

/// <summary>
/// The two count interfaces declare the same method, so a class that implements both implicitly has
/// one OnMemberCountReceive serving both queries unless it implements them explicitly.
/// </summary>
public interface RENRELIAQueryFollowingMemberCountCB {
    void OnMemberCountReceive(int count, RENRELIAResult result);
}

public interface RENRELIAQueryBlockingMemberCountCB {
    void OnMemberCountReceive(int count, RENRELIAResult result);
}

/// <summary>
/// The List-based OnMembersReceive interfaces from here to
/// RENRELIAQueryFollowingMembersPlayedGameCB share one signature. A class implementing several of
/// them with one public method gets all of those replies in that method.
/// </summary>
public interface RENRELIAQueryFollowingMembersCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryBlockingMembersCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryFollowersCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryMembersRecommendedCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryMembersWithNicknameCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryMembersPlayedGameCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

public interface RENRELIAQueryFollowingMembersPlayedGameCB {
    void OnMembersReceive(List<long> memberNos, RENRELIAResult result);
}

/// <summary>
/// This is the one query callback here that receives two lists, member numbers and id strings, for
/// the IDP code given to QueryFollowingMemberIDs.
/// </summary>
public interface RENRELIAQueryFollowingMemberIDsCB {
    void OnMemberIDsReceive(List<long> memberNos, List<string> idpIds, RENRELIAResult result);
}

public interface RENRELIASendRecommendingSMSCB {
    void OnSMSSend(RENRELIAResult result);
}

public interface RENRELIASendRecommendingEmailCB {
    void OnEmailSend(RENRELIAResult result);
}

/// <summary>
/// Replies arrive as a map from a string key to a member number rather than as a list.
/// </summary>
public interface RENRELIAQueryMembersWithPhoneNoCB {
    void OnMembersReceive(Dictionary<string, long> memberNoMap, RENRELIAResult result);
}

public interface RENRELIAQueryRENRELIAMemberNosCB {
    void onRENRELIAMemberNosReceive(Dictionary<string, long> memberNoMap, RENRELIAResult result);
}

public interface RENRELIAQueryIdpIdsCB {
    void onOauthIDsReceive(Dictionary<long, string> oauthIDMap, RENRELIAResult result);
}

/// <summary>
/// Each SocialFriendProfile in the list wraps a native object number that is released only by its
/// Dispose, so whoever keeps the list should dispose each entry when done.
/// </summary>
public interface RENRELIALoadFriendsCB {
    void onCompletion(List<SocialFriendProfile> friendProfileList, RENRELIAResult result);
}


				/// <summary>
				/// Sends the whole list in one native call, and the callback reports back with a
				/// member list and a result. The list is not checked for duplicates, and an empty
				/// list still goes out as a zero-length array.
				/// </summary>
				public static void FollowMembers (List<long> memberNos, RENRELIAFollowMembersCB callback) {
					RENRELIALog.Debug ("Follow members");

                    // Registration comes first, and the returned number is the only link the
                    // native call carries to this callback. A null memberNos therefore fails at
                    // Count only after the callback is already registered.
                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    // Copies in list order, with the length taken from Count before the loop. For
                    // memberNos [12, 7, 12] the array is {12, 7, 12}, duplicates kept.
                    long[] memberNosArray = new long[memberNos.Count];
                    int index = 0;
                    foreach (long value in memberNos)
                    {
                        // The cast does nothing to a long; the manual index keeps array positions
                        // equal to enumeration order.
                        memberNosArray[index] = (long)value;
                        index++;
                    }

					renrelia_social_followMembers(memberNosArray, handlerNum);
				}

			
				/// <summary>
				/// Same path as FollowMembers; only the wrapper name and callback type differ, and
				/// the reply again carries a member list.
				/// </summary>
				public static void BlockMembers (List<long> memberNos, RENRELIABlockMembersCB callback) {
					RENRELIALog.Debug ("Block members");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    long[] memberNosArray = new long[memberNos.Count];
                    int index = 0;
                    foreach (long value in memberNos)
                    {
                        memberNosArray[index] = (long)value;
                        index++;
                    }

					renrelia_social_blockMembers(memberNosArray, handlerNum);
				}

			
				/// <summary>
				/// Same path again, but this callback receives only a result, with no member list.
				/// </summary>
				public static void UnfollowMembers (List<long> memberNos, RENRELIAUnfollowMembersCB callback) {
					RENRELIALog.Debug ("Unfollow members");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    long[] memberNosArray = new long[memberNos.Count];
                    int index = 0;
                    foreach (long value in memberNos)
                    {
                        memberNosArray[index] = (long)value;
                        index++;
                    }

					renrelia_social_unfollowMembers(memberNosArray, handlerNum);
				}

			
				public static void UnblockMembers (List<long> memberNos, RENRELIAUnblockMembersCB callback) {
					RENRELIALog.Debug ("Unblock members");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    long[] memberNosArray = new long[memberNos.Count];
                    int index = 0;
                    foreach (long value in memberNos)
                    {
                        memberNosArray[index] = (long)value;
                        index++;
                    }

					renrelia_social_unblockMembers(memberNosArray, handlerNum);
				}

			
				/// <summary>
				/// Only the handler number is sent, and the count comes back in
				/// OnMemberCountReceive.
				/// </summary>
				public static void QueryFollowingMemberCount (RENRELIAQueryFollowingMemberCountCB callback) {
					RENRELIALog.Debug ("Query following members count");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryFollowingMemberCount(handlerNum);
				}

			
				public static void QueryBlockingMemberCount (RENRELIAQueryBlockingMemberCountCB callback) {
					RENRELIALog.Debug ("Query blocking members count");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryBlockingMemberCount(handlerNum);
				}

			
				/// <summary>
				/// index and count go to the native call unchanged; negative or zero values are not
				/// rejected on this side.
				/// </summary>
				public static void QueryFollowingMembers (int index, int count, RENRELIAQueryFollowingMembersCB callback) {
					// string.Format runs before RENRELIALog.Debug is entered, so the formatting
					// cost is paid on every call.
					RENRELIALog.Debug (string.Format("Query following members. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryFollowingMembers(index, count, handlerNum);
				}

			
				public static void QueryBlockingMembers (int index, int count, RENRELIAQueryBlockingMembersCB callback) {
					RENRELIALog.Debug (string.Format("Query blocking members. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryBlockingMembers(index, count, handlerNum);
				}

			
				public static void QueryFollowers (int index, int count, RENRELIAQueryFollowersCB callback) {
					RENRELIALog.Debug (string.Format("Query followers. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryFollowers(index, count, handlerNum);
				}

			
				/// <summary>
				/// gameNo comes from the caller; RENRELIAUnityPlugin.GameNo is not read here, so
				/// the game number must be passed explicitly.
				/// </summary>
				public static void QueryMembersRecommended (int gameNo, int index, int count, RENRELIAQueryMembersRecommendedCB callback) {
					// The log line shows only index and count; gameNo does not appear.
					RENRELIALog.Debug (string.Format("Query recommended members. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryMembersRecommended(gameNo, index, count, handlerNum);
				}

			
				/// <summary>
				/// The nickname is passed through as given, null or empty included, with no
				/// trimming or length check here.
				/// </summary>
				public static void QueryMembersWithNickname (string nickname, int index, int count, RENRELIAQueryMembersWithNicknameCB callback) {
					// The nickname itself is written into the debug log.
					RENRELIALog.Debug (string.Format("Query members with nickname. Nickname : {0}, Index : {1}, Count : {2}",  nickname,  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryMembersWithNickname(nickname, index, count, handlerNum);
				}

			
				/// <summary>
				/// Same paging pattern as QueryMembersRecommended, with the game chosen by the
				/// gameNo argument.
				/// </summary>
				public static void QueryMembersPlayedGame (int gameNo, int index, int count, RENRELIAQueryMembersPlayedGameCB callback) {
					RENRELIALog.Debug (string.Format("Query members played game. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryMembersPlayedGame(gameNo, index, count, handlerNum);
				}

			
				public static void QueryFollowingMembersPlayedGame (int gameNo, int index, int count, RENRELIAQueryFollowingMembersPlayedGameCB callback) {
					RENRELIALog.Debug (string.Format("Query following members played game. Index : {0}, Count : {1}",  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryFollowingMembersPlayedGame(gameNo, index, count, handlerNum);
				}

			
				/// <summary>
				/// The IDP code is sent as its integer value through the cast below, and its answer
				/// carries member numbers together with id strings.
				/// </summary>
				public static void QueryFollowingMemberIDs (RENRELIADetailedProfile.HSPIDPCode idpCode, int index, int count, RENRELIAQueryFollowingMemberIDsCB callback) {
					RENRELIALog.Debug (string.Format("Query following member IDs. IDP code : {0}, Index : {1}, Count : {2}",  idpCode,  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_queryFollowingMemberIDs((int)idpCode, index, count, handlerNum);
				}

			
				/// <summary>
				/// The phone numbers and the name are forwarded without format checks, and the
				/// sender and receiver numbers are written to the debug log.
				/// </summary>
				public static void SendRecommendingSMS (string senderPhoneNo, string receiverPhoneNo, string receiverName, RENRELIASendRecommendingSMSCB callback) {
					RENRELIALog.Debug (string.Format("Send recommending SMS. Sender : {0}, Receiver : {1}, Receiver name",  senderPhoneNo,  receiverPhoneNo, receiverName));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_sendRecommendingSMS(senderPhoneNo, receiverPhoneNo, receiverName, handlerNum);
				}

			
				/// <summary>
				/// Both addresses are forwarded unchanged and are written to the debug log.
				/// </summary>
				public static void SendRecommendingEmail (string senderEmail, string receiverEmail, RENRELIASendRecommendingEmailCB callback) {
					RENRELIALog.Debug (string.Format("Send recommending SMS. Sender : {0}, Receiver : {1}",  senderEmail,  receiverEmail));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_sendRecommendingEmail(senderEmail, receiverEmail, handlerNum);
				}

			
				/// <summary>
				/// Mirrors the member-number copy for strings: each id keeps its list position, and
				/// an empty list still sends a zero-length array.
				/// </summary>
				public static void QueryRENRELIAMemberNos (List<string> idpIds, RENRELIAQueryRENRELIAMemberNosCB callback) {
					RENRELIALog.Debug ("Query RENRELIA member no");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    string[] idpIdsArray = new string[idpIds.Count];
                    int index = 0;
                    foreach (string value in idpIds)
                    {
                        idpIdsArray[index] = (string)value;
                        index++;
                    }

					renrelia_social_queryRENRELIAMemberNos(idpIdsArray, handlerNum);
				}

			
				/// <summary>
				/// This is the reverse of QueryRENRELIAMemberNos: member numbers go in, and a map from
				/// member number to id comes back.
				/// </summary>
				public static void QueryIdpIds (List<long> memberNos, RENRELIAQueryIdpIdsCB callback) {
					RENRELIALog.Debug ("Query IDP IDs");

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
    
                    // Same order-preserving copy as FollowMembers.
                    long[] memberNosArray = new long[memberNos.Count];
                    int index = 0;
                    foreach (long value in memberNos)
                    {
                        memberNosArray[index] = (long)value;
                        index++;
                    }

					renrelia_social_queryIdpIds(memberNosArray, handlerNum);
				}

			
				/// <summary>
				/// The integer value of globalIdp is sent, so ADFB and FACEBOOK make the same
				/// request; index and count go through unchecked.
				/// </summary>
				public static void LoadFriends (GlobalIdp globalIdp, int index, int count, RENRELIALoadFriendsCB callback) {
					// For an enum value with two names, the name that {0} prints is not guaranteed
					// to be the one the caller wrote.
					RENRELIALog.Debug (string.Format("Load friends. IDP : {0}, Index : {1}, Count : {2}",  globalIdp,  index,  count));

                    int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);

					renrelia_social_loadFriends((int)globalIdp, index, count, handlerNum);
				}

			

				/// <summary>
				/// Each wrapper passes a string literal equal to its own method name, then its
				/// arguments in declaration order. Renaming a wrapper leaves the literal unchanged,
				/// while editing the literal or reordering arguments changes what CallStatic is
				/// asked to invoke.
				/// </summary>
				public static void renrelia_social_followMembers(long[] memberNos, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_followMembers", memberNos, handlerNum); 
					
				}

				
				public static void renrelia_social_blockMembers(long[] memberNos, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_blockMembers", memberNos, handlerNum); 
					
				}

				
				public static void renrelia_social_unfollowMembers(long[] memberNos, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_unfollowMembers", memberNos, handlerNum); 
					
				}

				
				public static void renrelia_social_unblockMembers(long[] memberNos, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_unblockMembers", memberNos, handlerNum); 
					
				}

				
				/// <summary>
				/// The count queries send a single argument, the handler number.
				/// </summary>
				public static void renrelia_social_queryFollowingMemberCount(int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryFollowingMemberCount", handlerNum); 
					
				}

				
				public static void renrelia_social_queryBlockingMemberCount(int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryBlockingMemberCount", handlerNum); 
					
				}

				
				/// <summary>
				/// Arguments go in the order index, count, handlerNum. The four-argument wrappers
				/// below put gameNo, nickname, idpCode or globalIdpNum in front.
				/// </summary>
				public static void renrelia_social_queryFollowingMembers(int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryFollowingMembers", index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryBlockingMembers(int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryBlockingMembers", index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryFollowers(int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryFollowers", index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryMembersRecommended(int gameNo, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryMembersRecommended", gameNo, index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryMembersWithNickname(string nickname, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryMembersWithNickname", nickname, index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryMembersPlayedGame(int gameNo, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryMembersPlayedGame", gameNo, index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_queryFollowingMembersPlayedGame(int gameNo, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryFollowingMembersPlayedGame", gameNo, index, count, handlerNum); 
					
				}

				
				/// <summary>
				/// idpCode arrives here already cast to int by QueryFollowingMemberIDs.
				/// </summary>
				public static void renrelia_social_queryFollowingMemberIDs(int idpCode, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryFollowingMemberIDs", idpCode, index, count, handlerNum); 
					
				}

				
				public static void renrelia_social_sendRecommendingSMS(string senderPhoneNo, string receiverPhoneNo, string receiverName, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_sendRecommendingSMS", senderPhoneNo, receiverPhoneNo, receiverName, handlerNum); 
					
				}

				
				public static void renrelia_social_sendRecommendingEmail(string senderEmail, string receiverEmail, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_sendRecommendingEmail", senderEmail, receiverEmail, handlerNum); 
					
				}

				
				/// <summary>
				/// This is the only wrapper here that sends a string array.
				/// </summary>
				public static void renrelia_social_queryRENRELIAMemberNos(string[] idpIds, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryRENRELIAMemberNos", idpIds, handlerNum); 
					
				}

				
				public static void renrelia_social_queryIdpIds(long[] memberNos, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_queryIdpIds", memberNos, handlerNum); 
					
				}

				
				/// <summary>
				/// globalIdpNum is the GlobalIdp cast to int; GLOBAL_ID, for example, gives 3.
				/// </summary>
				public static void renrelia_social_loadFriends(int globalIdpNum, int index, int count, int handlerNum) 
				{
					RENRELIAAndroidManager.CallStatic ("renrelia_social_loadFriends", globalIdpNum, index, count, handlerNum); 
					
				}

				
/// <summary>
/// Which friends the game asks for: those who already play it.
/// </summary>
public enum ConstantFriendsUserState
{
    /// <summary>
    /// Implicitly 0, which the overload below sends as index.
    /// </summary>
    ALREADY
}

/// <summary>
/// Whether the friends asked for must have the app installed: either.
/// </summary>
public enum ConstantFriendsAppInstalled
{
    /// <summary>
    /// Also implicitly 0, which the overload sends as count.
    /// </summary>
    EITHER
}

				/// <summary>
				/// The game's form of LoadFriends: the two conditions go to the native side in the places of index and count.
				/// </summary>
				public static void LoadFriends (GlobalIdp globalIdp, ConstantFriendsUserState userState, ConstantFriendsAppInstalled appInstalled, RENRELIALoadFriendsCB callback) {
					// For the declared members this is LoadFriends(globalIdp, 0, 0, callback),
					// which then logs, registers and calls the native side like any other request.
					LoadFriends (globalIdp, (int)userState, (int)appInstalled, callback);
				}
}
