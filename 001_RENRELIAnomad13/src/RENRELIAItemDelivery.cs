/*
 * Starts and ends an item delivery. RequestItemDelivery registers a callback and sends its number,
 * and OnRequestItemDelivery is shaped to receive a transactionId, a list of RENRELIAItemInfo and a
 * receipt string. FinishItemDelivery takes a transactionId and item sequence numbers, the same
 * kinds of values that callback reports, and returns a bool directly.
 */
using System.Collections.Generic;

using EVDANO.Renrelia;

public class RENRELIAItemDelivery
{
	/// <summary>
	/// Read-only holder: all five fields are set once in the constructor, and only getters are
	/// exposed.
	/// </summary>
	public class RENRELIAItemInfo
	{
		private string itemId;
		private long itemSequence;
		private int quantity;
		private string storeId;
		private long sentMemberNo;

		public RENRELIAItemInfo(string itemId, long itemSequence, int quantity, string storeId, long sentMemberNo)
		{
			this.itemId = itemId;
			this.itemSequence = itemSequence;
			this.quantity = quantity;
			this.storeId = storeId;
			this.sentMemberNo = sentMemberNo;
		}

		public string GetItemId()			{	return this.itemId;			}
		public long GetItemSequence()		{	return this.itemSequence;	}
		public int GetQuantity()			{	return this.quantity;		}
		public string GetStoreId()			{	return this.storeId;		}
		public long GetSentMemberNo()		{	return this.sentMemberNo;	}
	}



	public interface RENRELIARequestItemDeliveryCB
	{
		void OnRequestItemDelivery(RENRELIAResult result, long transactionId, List<RENRELIAItemInfo> itemInfoList, string receipt);
	}

	public static void RequestItemDelivery(RENRELIARequestItemDeliveryCB callback)
	{
		RENRELIALog.Debug("Request item delivery");
		int callbackNum = RENRELIACallbackHandler.RegisterCallback(callback);

		renrelia_itemDelivery_requestItemDelivery(callbackNum);
	}



	/// <summary>
	/// Copies itemSequences into an array in list order before the native call. An empty list gives
	/// a zero-length array, and a null list throws on Count. No callback is registered because the
	/// result is returned synchronously.
	/// </summary>
	public static bool FinishItemDelivery(long transactionId, List<long> itemSequences)
	{
		RENRELIALog.Debug("Finish item delivery");

		long[] itemSequenceList = new long[itemSequences.Count];
		int currentIndex = 0;
		foreach (long itemSequence in itemSequences)
		{
			itemSequenceList[currentIndex] = itemSequence;
			currentIndex++;
		}

		return renrelia_itemDelivery_finishItemDelivery(transactionId, itemSequenceList);
	}



	public static void renrelia_itemDelivery_requestItemDelivery(int handlerNum)
		{ RENRELIAAndroidManager.CallStatic("renrelia_itemDelivery_requestItemDelivery", handlerNum);	}

	public static bool renrelia_itemDelivery_finishItemDelivery(long transactionId, long[] itemSequenceList)
		{ return RENRELIAAndroidManager.CallStatic<bool>("renrelia_itemDelivery_finishItemDelivery", transactionId, itemSequenceList);	}
}
