/*
 * Static front for requests about relations between members. It covers proposing, accepting,
 * rejecting, dismissing and blocking mates, following, paging through member lists, and reading or
 * writing a per-relation social point and extra-data string. Every public request logs a debug
 * line and registers its callback with RENRELIACallbackHandler. It then calls a renrelia_amigo_*
 * bridge with the same name, which forwards an enum cast to int, numbers or a long array, plus the
 * handler number, to RENRELIAAndroidManager.CallStatic. Methods that take a List<long> first copy
 * it into a long[] of equal length. Nothing is returned; answers are defined by the nested
 * callback interfaces.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EVDANO.Renrelia;

public class RENRELIAAmigo {
	
#region file_private_constructors
	/// <summary>
	/// Holds no state; every request method is static, so no instance is needed to make one.
	/// </summary>
	public RENRELIAAmigo() {}
#endregion

#region public_enums
	/// <summary>
	/// Values are set explicitly, so reordering members keeps their numbers: RESULT_SUCCESS is 0
	/// and RESULT_NO_MATE is 6.
	/// </summary>
	public enum RelationResultType {
		RESULT_SUCCESS = 0,
		RESULT_SYSTEM_ERROR = 1,
		RESULT_ALREADY_ACCEPTED = 2,
		RESULT_ALREADY_REQUESTED = 3,
		RESULT_ALREADY_BLOCKED = 4,
		RESULT_ALREADY_MATE = 5,
		RESULT_NO_MATE = 6
	};
	
	/// <summary>
	/// Explicit numbering from 0 to 4, with RELATION_NONE last at 4 rather than at 0; it is the
	/// type of RENRELIAAmigoRelationInfo.Code.
	/// </summary>
	public enum RelationCode {
		RELATION_MATE = 0,
		RELATION_MATE_PROPOSED = 1,
		RELATION_MATE_PROPOSAL_BLOCK = 2,
		RELATION_MATE_BLOCK = 3,
		RELATION_NONE = 4
	};
	
	/// <summary>
	/// Sent as (int)type by RequestSetSocialPoint: SOCIAL_POINT_ADD goes out as 0 and
	/// SOCIAL_POINT_UPDATE as 1.
	/// </summary>
	public enum SocialPointType {
		SOCIAL_POINT_ADD = 0,
		SOCIAL_POINT_UPDATE = 1
	};
	
	/// <summary>
	/// There are no explicit values, so C# numbers these from 0. PROPOSED_FROM_ME is sent as 0 and
	/// PROPOSED_TO_ME as 1 by both proposed-mates queries. Inserting a member before them would
	/// change the number sent.
	/// </summary>
	public enum ProposedType {
		PROPOSED_FROM_ME,
		PROPOSED_TO_ME
	};
	
	/// <summary>
	/// Numbered implicitly as FOLLOWER 0, FOLLOWEE 1 and MUTUAL_FOLLOW 2, each sent as that int by
	/// QueryFollowingCount and QueryFollowingList.
	/// </summary>
	public enum FollowingType {
		FOLLOWER,
		FOLLOWEE,
		MUTUAL_FOLLOW
	};

#endregion

#region interface_classes
	/// <summary>
	/// Per-member outcome of a batch request: each entry pairs MemberNo and OpponentMemberNo with a
	/// RelationResultType and is delivered in the list given to RENRELIAAmigoRelationResultCB.
	/// </summary>
	public class RENRELIAAmigoRelationResult {

		public long MemberNo {
			get;
			set;
		}

		public long OpponentMemberNo {
			get;
			set;
		}

		public RelationResultType Result {
			get;
			set;
		}
	}

	/// <summary>
	/// Relation record in the list that RENRELIAAmigoRelationsCB receives from QueryRelations and
	/// QueryRelationsAll; RegDate is held as a plain string, not a DateTime, so any parsing is up
	/// to the reader.
	/// </summary>
	public class RENRELIAAmigoRelationInfo {
		public string GroudId {
			get;
			set;
		}

		public long MemberNo {
			get;
			set;
		}

		public long OpponentMemberNo {
			get;
			set;
		}

		public RelationCode Code {
			get;
			set;
		}

		/// <summary>
		/// Same long type as the socialPoint sent by RequestSetSocialPoint and received by
		/// RENRELIAAmigoQuerySocialPointCB.
		/// </summary>
		public long SocialPoint {
			get;
			set;
		}

		public string ExtraData {
			get;
			set;
		}

		public string RegDate {
			get;
			set;
		}
	}

	/// <summary>
	/// Result-only callback, used by RequestSetSocialPoint, RequestSetExtraData and
	/// RequestAutoAddMates.
	/// </summary>
	public interface RENRELIAAmigoCB {
		void OnResult (RENRELIAResult result);
	}

	/// <summary>
	/// Used by ProposeMates through BlockMates, RequestSetFollowers, DismissFollowers,
	/// BlockProposalMates and CancelBlockMates.
	/// </summary>
	public interface RENRELIAAmigoRelationResultCB {
		void OnReceive (List<RENRELIAAmigoRelationResult> relationResultList, RENRELIAResult result);
	}

	public interface RENRELIAAmigoRelationsCB {
		void OnReceive (List<RENRELIAAmigoRelationInfo> relationInfos, RENRELIAResult result);
	}

	/// <summary>
	/// Shared by five queries: proposed mates, mates, blocking members, following and mates limit
	/// counts.
	/// </summary>
	public interface RENRELIAAmigoMatesCountCB {
		void OnReceive (long count, RENRELIAResult result);
	}

	/// <summary>
	/// Shared by the four paged list queries, which deliver member numbers only.
	/// </summary>
	public interface RENRELIAAmigoMatesCB {
		void OnReceive (List<long> memberNos, RENRELIAResult result);
	}

	public interface RENRELIAAmigoQuerySocialPointCB {
		void OnReceive (long socialPoint, RENRELIAResult result);
	}

	public interface RENRELIAAmigoQueryExtraDataCB {
		void OnReceive (string extraData, RENRELIAResult result);
	}


#endregion

#region interface_methods
	// Amigo requests to specified members as amigo.
	public static void ProposeMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Propose mates");
		// Registration comes before the copy and the call because its handler number is the last
		// argument sent.
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// The length is taken from memberNos.Count, so memberNos must not be null. An empty list
		// gives a zero-length array, which is still sent.
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		// foreach with a running index copies in list order: for [7, 9], _memberNos becomes {7, 9}
		// and i ends at 2, equal to the length.
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// The long[] travels as a single element of the object array, not spread out into separate
		// arguments.
		renrelia_amigo_proposeMates (_memberNos, handlerNum);
	}
	
	// Amigo accepts to specified members.
	public static void AcceptMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Accept mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Same copy as in ProposeMates; among these batch methods only the bridge called differs.
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		renrelia_amigo_acceptMates(_memberNos, handlerNum);
	}
	
	// Amigo rejects to specified members.
	public static void RejectMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Reject mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// The answer arrives through the same RENRELIAAmigoRelationResultCB as accepting or
		// proposing, one entry per member as the far side reports it.
		renrelia_amigo_rejectMates(_memberNos, handlerNum);
	}
	
	// Amigo wants to cancel the relation with the amigo.
	public static void DismissMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Dismiss mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		renrelia_amigo_dismissMates(_memberNos, handlerNum);
	}
	
	// Amigo blocks proposal request from members.
	public static void DeleteMatesProposal(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Delete mates proposal");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// The bridge name, not the method name, decides what the far side does; here it is
		// renrelia_amigo_deleteMatesProposal.
		renrelia_amigo_deleteMatesProposal(_memberNos, handlerNum);
	}
	
	// Amigo blocks the specified amigo.
	public static void BlockMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Block mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		renrelia_amigo_blockMates(_memberNos, handlerNum);
	}
	
	// Amigo wants to get the count of amigos proposed type.
	public static void QueryProposedMatesCount(ProposedType type, RENRELIAAmigoMatesCountCB callback) {
		// {0} with an enum prints its member name, for example PROPOSED_TO_ME, while the request
		// itself carries the number.
		RENRELIALog.Debug(string.Format("Query proposed mates count. Type : {0}",type));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// (int)type turns the enum into its number: PROPOSED_TO_ME goes out as 1.
		renrelia_amigo_queryProposedMatesCount((int)type, handlerNum);
	}
	
	// Amigo wants to get amigos list of proposed type.
	public static void QueryProposedMates(ProposedType type, long index, long count, RENRELIAAmigoMatesCB callback) {
		RENRELIALog.Debug(string.Format("Query proposed mates. Type : {0}, Index : {1}, Count : {2}",type, index, count));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// index and count are both long and are forwarded as given; for example index 20 and count
		// 10 are logged and sent as 20 and 10.
		renrelia_amigo_queryProposedMates((int)type, index, count, handlerNum);
	}
	
	// Amigo wants to get the count of the amigo.
	public static void QueryAmigoMatesCount(RENRELIAAmigoMatesCountCB callback) {
		RENRELIALog.Debug("Query amigo mates count");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// The count arrives as a long through RENRELIAAmigoMatesCountCB, like every other count query
		// here.
		renrelia_amigo_queryAmigoMatesCount(handlerNum);
	}
	
	// Amigo wants to get amigos list.
	public static void QueryAmigoMates(long index, long count, RENRELIAAmigoMatesCB callback) {
		RENRELIALog.Debug(string.Format("Query amigo mates. Index : {0}, Count : {1}", index, count));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Only the paging pair and the handler number are sent; no type is needed for this list.
		renrelia_amigo_queryAmigoMates(index, count, handlerNum);
	}
	
	// Amigo wants to get the count of blocked members.
	public static void QueryAmigoBlockingMembersCount(RENRELIAAmigoMatesCountCB callback) {
		RENRELIALog.Debug("Query amigo blocking mates count");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_amigo_queryAmigoBlockingMembersCount(handlerNum);
	}
	
	// Amigo wants to get amigos list of blocked type.
	public static void QueryAmigoBlockingMembers(long index, long count, RENRELIAAmigoMatesCB callback) {
		RENRELIALog.Debug(string.Format("Query amigo blocking members. Index : {0}, Count : {1}", index, count));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Same paging pair as QueryAmigoMates, answered through the same RENRELIAAmigoMatesCB with
		// member numbers only.
		renrelia_amigo_queryAmigoBlockingMembers(index, count, handlerNum);
	}
	
	// Amigo wants to get relation with specified members.
	public static void QueryRelations(List<long> memberNos, RENRELIAAmigoRelationsCB callback) {
		RENRELIALog.Debug("Query relations");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Unlike the paged queries, the answer is a list of RENRELIAAmigoRelationInfo records
		// rather than bare member numbers.
		renrelia_amigo_queryRelations(_memberNos, handlerNum);
	}
	
	// Amigo save the social point of the relation for member.
	public static void RequestSetSocialPoint(SocialPointType type, long memberNo, long socialPoint, RENRELIAAmigoCB callback) {
		RENRELIALog.Debug(string.Format("Set social point. Type : {0}, Member no : {1}, Point : {2}",type, memberNo, socialPoint));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// The type is sent as its number, so SOCIAL_POINT_UPDATE becomes 1, followed by memberNo
		// and the long point in that order.
		renrelia_amigo_requestSetSocialPoint((int)type, memberNo, socialPoint, handlerNum);
	}
	
	// Amigo wants to get the social point of the relation with member.
	public static void QuerySocialPoint(long memberNo, RENRELIAAmigoQuerySocialPointCB callback) {
		RENRELIALog.Debug(string.Format("Query social point. Member no : {0}",  memberNo));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_amigo_querySocialPoint(memberNo, handlerNum);
	}
	
	// Amigo save the extra data of the relation with member.
	public static void RequestSetExtraData(long memberNo, string extraData, RENRELIAAmigoCB callback) {
		// extraData is written to the debug log in full before it is sent.
		RENRELIALog.Debug(string.Format("Set extra data. Member no : {0}, Extra data : {1}",  memberNo, extraData));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Only RENRELIAAmigoCB is used, so the reply is a result with no data; QueryExtraData
		// reads the value back.
		renrelia_amigo_requestSetExtraData(memberNo, extraData, handlerNum);
	}
	
	// Amigo wants to get the extra data of the relation with member.
	public static void QueryExtraData(long memberNo, RENRELIAAmigoQueryExtraDataCB callback) {
		RENRELIALog.Debug(string.Format("Query extra data. Member no : {0}",  memberNo));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		renrelia_amigo_queryExtraData(memberNo, handlerNum);
	}
	
	// Amigo wants to get all relations with specified members.
	public static void QueryRelationsAll(List<long> memberNos, RENRELIAAmigoRelationsCB callback) {
		RENRELIALog.Debug("Query relation all");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Shares RENRELIAAmigoRelationsCB with QueryRelations, so both deliver lists of the same
		// record type.
		renrelia_amigo_queryRelationsAll(_memberNos, handlerNum);
	}
	
	// Amigo set the specified members as a follower.
	public static void RequestSetFollowers(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Set followers");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Per-member results come back through RENRELIAAmigoRelationResultCB, as for the mates
		// batch methods.
		renrelia_amigo_requestSetFollowers(_memberNos, handlerNum);
	}
	
	// Amigo dismiss the specified members as a follower.
	public static void DismissFollowers(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Dismiss followers");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		renrelia_amigo_dismissFollowers(_memberNos, handlerNum);
	}
	
	// Amigo wants to get the count of following members.
	public static void QueryFollowingCount(FollowingType type, RENRELIAAmigoMatesCountCB callback) {
		RENRELIALog.Debug(string.Format("Query following count. Type : {0}",type));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// MUTUAL_FOLLOW is sent as 2, FOLLOWEE as 1, FOLLOWER as 0.
		renrelia_amigo_queryFollowingCount((int)type, handlerNum);
	}
	
	// Amigo wants to get the following members list.
	public static void QueryFollowingList(FollowingType type, long index, long count, RENRELIAAmigoMatesCB callback) {
		RENRELIALog.Debug(string.Format("Query following list. Type : {0}, Index : {1}, Count : {2}",type, index, count));
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Combines a FollowingType number with the same index and count paging as the other list
		// queries.
		renrelia_amigo_queryFollowingList((int)type, index, count, handlerNum);
	}
	
	// Amigo wants to get maximun mates count.
	public static void QueryMatesLimitCount(RENRELIAAmigoMatesCountCB callback) {
		RENRELIALog.Debug("Query mates limit count");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		// Only the handler number is sent; the value arrives as a long through
		// RENRELIAAmigoMatesCountCB.
		renrelia_amigo_queryMatesLimitCount(handlerNum);
	}
	
	// Amigo block proposal mates request from members.
	public static void BlockProposalMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Block proposal mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Copy and call follow the same steps as BlockMates, but the bridge name sent differs.
		renrelia_amigo_blockProposalMates(_memberNos, handlerNum);
	}
	
	// Amigo cancel the blocked members.
	public static void CancelBlockMates(List<long> memberNos, RENRELIAAmigoRelationResultCB callback) {
		RENRELIALog.Debug("Cancel block mates");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Results come back per member as a RelationResultType list, like the other batch methods.
		renrelia_amigo_cancelBlockMates(_memberNos, handlerNum);
	}
	
	// Amigo want to add mates automatically. If someone is RENRELIA user and amigo, make amigo to mates and reply.
	public static void RequestAutoAddMates(List<long> memberNos, RENRELIAAmigoCB callback) {
		RENRELIALog.Debug("Add mates automatically");
		int handlerNum = RENRELIACallbackHandler.RegisterCallback(callback);
		long[] _memberNos = new long[memberNos.Count];
		int i = 0;
		
		foreach (long value in memberNos) {
			_memberNos[i] = value;
			i = i + 1;
		}
		
		// Only a single RENRELIAResult comes back, with no per-member outcome, unlike the other batch
		// methods.
		renrelia_amigo_requestAutoAddMates(_memberNos, handlerNum);
	}
#endregion

#region dll_import

	/// <summary>
	/// Each bridge below sends its own name as the method string and keeps its parameter order in
	/// the object array; those two are all the far side receives.
	/// </summary>
	public static void renrelia_amigo_proposeMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_proposeMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_acceptMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_acceptMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_rejectMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_rejectMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_dismissMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_dismissMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_deleteMatesProposal(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_deleteMatesProposal", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_blockMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_blockMates", new object[] { memberNos, handlerNum });
	}

	/// <summary>
	/// proposedType arrives here already cast to int; the enum type itself never reaches
	/// CallStatic.
	/// </summary>
	public static void renrelia_amigo_queryProposedMatesCount(int proposedType, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryProposedMatesCount", new object[] { proposedType, handlerNum });
	}

	public static void renrelia_amigo_queryProposedMates(int proposedType, long index, long count, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryProposedMates", new object[] { proposedType, index, count, handlerNum });
	}

	public static void renrelia_amigo_queryAmigoMatesCount(int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryAmigoMatesCount", new object[] { handlerNum });
	}

	public static void renrelia_amigo_queryAmigoMates(long index, long count, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryAmigoMates", new object[] { index, count, handlerNum });
	}

	public static void renrelia_amigo_queryAmigoBlockingMembersCount (int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryAmigoBlockingMembersCount", new object[] { handlerNum });
	}

	public static void renrelia_amigo_queryAmigoBlockingMembers(long index, long count, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryAmigoBlockingMembers", new object[] { index, count, handlerNum });
	}

	public static void renrelia_amigo_queryRelations(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryRelations", new object[] { memberNos, handlerNum });
	}

	/// <summary>
	/// Argument order is type, member, point, handler, matching the call in RequestSetSocialPoint.
	/// </summary>
	public static void renrelia_amigo_requestSetSocialPoint(int socialPointType, long memberNo, long socialPoint, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_requestSetSocialPoint", new object[] { socialPointType, memberNo, socialPoint, handlerNum });
	}

	public static void renrelia_amigo_querySocialPoint(long memberNo, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_querySocialPoint", new object[] { memberNo, handlerNum });
	}

	public static void renrelia_amigo_requestSetExtraData(long memberNo, string extraData, int handlerNum) {
		// extraData is placed in the object array as given, including when it is null.
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_requestSetExtraData", new object[] { memberNo, extraData, handlerNum });
	}

	public static void renrelia_amigo_queryExtraData(long memberNo, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryExtraData", new object[] { memberNo, handlerNum });
	}

	public static void renrelia_amigo_queryRelationsAll(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryRelationsAll", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_requestSetFollowers(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_requestSetFollowers", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_dismissFollowers(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_dismissFollowers", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_queryFollowingCount(int followingType, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryFollowingCount", new object[] { followingType, handlerNum });
	}

	public static void renrelia_amigo_queryFollowingList(int followingType, long index, long count, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryFollowingList", new object[] { followingType, index, count, handlerNum });
	}

	public static void renrelia_amigo_queryMatesLimitCount(int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_queryMatesLimitCount", new object[] { handlerNum });
	}

	public static void renrelia_amigo_blockProposalMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_blockProposalMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_cancelBlockMates(long[] memberNos, int handlerNum) {
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_cancelBlockMates", new object[] { memberNos, handlerNum });
	}

	public static void renrelia_amigo_requestAutoAddMates(long[] memberNos, int handlerNum) {
		// The whole array is one element of the object array, as in every batch bridge here.
		RENRELIAAndroidManager.CallStatic ("renrelia_amigo_requestAutoAddMates", new object[] { memberNos, handlerNum });
	}
#endregion
}
