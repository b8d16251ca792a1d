// Stand-in for the RENRELIA SDK's native Java plugin (part of RENRELIAUnityPluginActivity): billing. A product
// catalogue that only a test's own AddProduct fills (empty in the player's runs), purchases that answer unpaid
// (user canceled) unless PayPurchases is set, the item deliveries a paid purchase leaves for the member, and the
// Japanese coin balance with its histories.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace com.drametor.renrelia.unityPlugin
{
    public static partial class RENRELIAUnityPluginActivity
    {
        // ---- products ----

        sealed class Product
        {
            public string Id, Name, Currency;
            public double Price;
        }

        static readonly List<Product> products = new List<Product>();

        /// <summary>Puts a product in the store's catalogue (price in the store's currency).</summary>
        public static void AddProduct(string productId, string name, double price, string currency)
        {
            products.RemoveAll(p => p.Id == productId);
            products.Add(new Product { Id = productId, Name = name, Price = price, Currency = currency });
        }

        /// <summary>Paid purchases: only a test's own call sets it. Unset, the store answers that the user canceled.</summary>
        public static bool PayPurchases;

        const int UserCanceled = 16389;     // RENRELIA_RESULT_CODE_USER_CANCELED

        public static void renrelia_payment_requestProductInfos(int handlerNum)
        {
            List<int> infos = products.Select(p => New("productInfo", "ProductID", p.Id, "ProductName", p.Name, "Price", p.Price,
                "Currency", p.Currency, "ProductDescription", p.Name, "ProductInformation", string.Empty,
                "ValidStartDate", "20000101000000", "ValidEndDate", "99991231235959",
                // count, then per item: id, name, provide type, use type, description, information, quantity
                "ItemInfoList", "1$" + Str(p.Id) + Str(p.Name) + "0$0$" + Str(p.Name) + Str(string.Empty) + "1$")).ToList();
            Send("renrelia_payment_requestProductInfos_onProductInfos", handlerNum, Counted(infos), Result());
        }

        static string Str(string s) { return s.Length + "$" + s + "$"; }

        public static string renrelia_productInfo_getCurrency(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getItemInfoList(int handlerNum) { return P<string>(handlerNum); }
        public static double renrelia_productInfo_getPrice(int handlerNum) { return P<double>(handlerNum); }
        public static string renrelia_productInfo_getProductDescription(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getProductID(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getProductInformation(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getProductName(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getValidEndDate(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_getValidStartDate(int handlerNum) { return P<string>(handlerNum); }
        public static string renrelia_productInfo_toString(int handlerNum) { return Describe(handlerNum); }

        /// <summary>The store's own price list for the asked products: id, type, price, title, description, currency (no result).</summary>
        public static void renrelia_payment_requestGoogleIabProductInfos(string[] productIds, int handlerNum)
        {
            List<Product> found = (productIds ?? new string[0]).Select(id => products.FirstOrDefault(p => p.Id == id)).Where(p => p != null).ToList();
            Send("renrelia_payment_requestGoogleIabProductInfos_onProductInfos", handlerNum,
                 Counted(found, p => new object[] { p.Id, "inapp", p.Price.ToString("0.00", CultureInfo.InvariantCulture), p.Name, p.Name, p.Currency }));
        }

        public static bool renrelia_payment_closePaymentService() { return true; }

        public static bool renrelia_payment_purchase(string productId, int handlerNum) { return Purchase(productId, memberNo, handlerNum); }

        public static bool renrelia_payment_purchase2(string productId, long receiverMemberNo, int handlerNum) { return Purchase(productId, receiverMemberNo, handlerNum); }

        static bool Purchase(string productId, long receiver, int handlerNum)
        {
            int result = Result(PayPurchases ? 0 : UserCanceled);
            if (Succeeded(result))
            {
                // The bought item waits for the receiver's next item delivery; a gift names its sender.
                Deliveries(receiver).Add(new Delivery
                {
                    ItemId = productId, Sequence = nextSequence++, Quantity = 1,
                    StoreId = renrelia_configuration_getMarketCode(), SentMemberNo = receiver == memberNo ? 0 : memberNo
                });
            }
            Send("renrelia_payment_purchase_onPurchase", handlerNum, result);
            return true;
        }

        // ---- item delivery ----

        sealed class Delivery
        {
            public string ItemId, StoreId;
            public long Sequence, SentMemberNo;
            public int Quantity;
        }

        static readonly Dictionary<long, List<Delivery>> deliveries = new Dictionary<long, List<Delivery>>();
        static readonly Dictionary<long, List<long>> transactions = new Dictionary<long, List<long>>();
        static long nextSequence, nextTransaction;

        static List<Delivery> Deliveries(long member)
        {
            List<Delivery> list;
            if (!deliveries.TryGetValue(member, out list)) deliveries[member] = list = new List<Delivery>();
            return list;
        }

        /// <summary>Answers result, transaction id, each waiting item (id, sequence, quantity, store id, sender) and the receipt.</summary>
        public static void renrelia_itemDelivery_requestItemDelivery(int handlerNum)
        {
            int result = Result(memberNo == 0 ? 4105 : 0);      // RENRELIA_RESULT_CODE_NOT_LOGIN
            List<Delivery> items = Succeeded(result) ? Deliveries(memberNo).ToList() : new List<Delivery>();
            long transactionId = Succeeded(result) ? nextTransaction++ : 0;
            if (Succeeded(result)) transactions[transactionId] = items.Select(d => d.Sequence).ToList();
            string receipt = items.Count == 0 ? string.Empty
                : "{\"transactionId\":" + transactionId + ",\"sequences\":[" + string.Join(",", items.Select(d => d.Sequence)) + "]}";
            Send("renrelia_itemDelivery_requestItemDelivery_onRequestItemDelivery", handlerNum, result, transactionId,
                 Counted(items, d => new object[] { d.ItemId, d.Sequence, d.Quantity, d.StoreId, d.SentMemberNo }), receipt);
        }

        /// <summary>Marks the given items of a known transaction as handed out; they are not offered again.</summary>
        public static bool renrelia_itemDelivery_finishItemDelivery(long transactionId, long[] itemSequenceList)
        {
            List<long> offered;
            if (!transactions.TryGetValue(transactionId, out offered)) return false;
            HashSet<long> done = new HashSet<long>((itemSequenceList ?? new long[0]).Where(offered.Contains));
            foreach (List<Delivery> list in deliveries.Values) list.RemoveAll(d => done.Contains(d.Sequence));
            return true;
        }

        // ---- Japanese coins ----

        static readonly long[] coinBalance = new long[4];
        static readonly List<Dictionary<string, object>> chargeHistory = new List<Dictionary<string, object>>();
        static readonly List<Dictionary<string, object>> useHistory = new List<Dictionary<string, object>>();
        static int nextPaySeq;

        static object[] Balances() { return new object[] { "Chrg1Bal", coinBalance[0], "Chrg2Bal", coinBalance[1], "Chrg3Bal", coinBalance[2], "Chrg4Bal", coinBalance[3] }; }

        static int FromRecord(string kind, Dictionary<string, object> record)
        {
            return New(kind, record.SelectMany(kv => new object[] { kv.Key, kv.Value }).ToArray());
        }

        public static void renrelia_coin_jp_queryCoinBalance(string chnl, long memberNo, string coinType, string reserved, int handlerNum)
        {
            Send("renrelia_coin_jp_queryCoinBalance_onQueryCoinBalance", handlerNum, coinBalance[0], coinBalance[1], coinBalance[2], coinBalance[3],
                 coinBalance.Sum(), string.Empty, Result());
        }

        /// <summary>Charges the amount as coins of the first kind; answers the charge's data object.</summary>
        public static void renrelia_coin_jp_requestChargeCoin(string renreliaChargeCoinData, int handlerNum)
        {
            Reader r = new Reader(renreliaChargeCoinData);
            string chnl = r.S(); r.L(); string pgId = r.S(); r.S(); long payAmt = r.I(); string location = r.S(); string title = r.S(); string memo = r.S(); string mgrId = r.S();
            int result = Result(payAmt <= 0 ? 1245205 : 0);     // RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ARGUMENT
            int data = -1;
            if (Succeeded(result))
            {
                coinBalance[0] += payAmt;
                string paySeq = "P" + (nextPaySeq++);
                data = New("coinData", new object[] { "RtnCd", "0000", "RtnPaySeq", paySeq, "Chrg1Amt", payAmt, "Chrg2Amt", 0L, "Chrg3Amt", 0L, "Chrg4Amt", 0L, "MinusAmt", 0L, "MinusBal", 0L }.Concat(Balances()).ToArray());
                Dictionary<string, object> record = new Dictionary<string, object>
                {
                    { "PkgSeq", paySeq }, { "PaySeq", paySeq }, { "TrType", "CHARGE" }, { "PayAmt", payAmt }, { "CoinBal", coinBalance.Sum() },
                    { "Chrg1Amt", payAmt }, { "Chrg2Amt", 0L }, { "Chrg3Amt", 0L }, { "Chrg4Amt", 0L }, { "PgId", pgId }, { "CpId", chnl },
                    { "Memo", memo }, { "MgrId", mgrId }, { "ItemId", pgId }, { "Title", title }, { "PayDate", DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) },
                    { "CancelFg", "N" }, { "ChargeItemId", pgId }, { "Currency", "JPY" }, { "Location", location }, { "AuthNo", paySeq }, { "AuthDate", string.Empty }
                };
                for (int i = 0; i < 4; i++) record["Chrg" + (i + 1) + "Bal"] = coinBalance[i];
                chargeHistory.Add(record);
            }
            Send("renrelia_coin_jp_requestChargeCoin_onCoin", handlerNum, data, result);
        }

        /// <summary>Spends the amount from the coin kinds in order; an amount of zero or less, or a balance too small, refuses.</summary>
        public static void renrelia_coin_jp_requestUseCoin(string renreliaUseCoinData, int handlerNum)
        {
            Reader r = new Reader(renreliaUseCoinData);
            r.S(); r.L(); r.S(); string cpId = r.S(); string itemId = r.S(); long useAmt = r.I(); r.S(); string title = r.S(); string memo = r.S(); string mgrId = r.S();
            // RENRELIA_RESULT_CODE_COIN_ADDCOIN_INVALID_ARGUMENT (as a charge of zero or less), RENRELIA_RESULT_CODE_COIN_ADDCOIN_NOT_ENOUGH_BALANCE
            int result = Result(useAmt <= 0 ? 1245205 : useAmt > coinBalance.Sum() ? 1245203 : 0);
            int data = -1;
            if (Succeeded(result))
            {
                long left = useAmt;
                for (int i = 0; i < 4; i++)
                {
                    long take = Math.Min(left, coinBalance[i]);
                    coinBalance[i] -= take;
                    left -= take;
                }
                string paySeq = "U" + (nextPaySeq++);
                data = New("coinData", new object[] { "RtnCd", "0000", "RtnPaySeq", paySeq, "Chrg1Amt", 0L, "Chrg2Amt", 0L, "Chrg3Amt", 0L, "Chrg4Amt", 0L, "MinusAmt", useAmt, "MinusBal", 0L }.Concat(Balances()).ToArray());
                Dictionary<string, object> record = new Dictionary<string, object>
                {
                    { "PaySeq", paySeq }, { "TrType", "USE" }, { "PayAmt", useAmt }, { "CoinBal", coinBalance.Sum() }, { "CpId", cpId }, { "PgId", string.Empty },
                    { "ItemId", itemId }, { "Memo", memo }, { "MgrId", mgrId }, { "Title", title }, { "CancelFg", "N" }, { "ReqDocno", paySeq }, { "Reserved", string.Empty },
                    { "PayDate", DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) }
                };
                for (int i = 0; i < 4; i++) record["Chrg" + (i + 1) + "Bal"] = coinBalance[i];
                useHistory.Add(record);
            }
            Send("renrelia_coin_jp_requestUseCoin_onCoin", handlerNum, data, result);
        }

        static object[] History(string kind, List<Dictionary<string, object>> records)
        {
            return Counted(records.Select(record =>
            {
                Dictionary<string, object> row = new Dictionary<string, object>(record) { ["RowCnt"] = records.Count, ["TotalCnt"] = records.Count };
                return FromRecord(kind, row);
            }).ToList());
        }

        public static void renrelia_coin_jp_queryChargeCoinHistory(bool shortTerm, string renreliaChargeCoinHistoryData, int handlerNum)
        {
            Send("renrelia_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory", handlerNum, History("coinChargeHistory", chargeHistory), Result());
        }

        public static void renrelia_coin_jp_queryUseCoinHistory(string renreliaUseCoinHistoryData, int handlerNum)
        {
            Send("renrelia_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory", handlerNum, History("coinUseHistory", useHistory), Result());
        }

        public static string renrelia_coin_jp_toString(int coinNum) { return Describe(coinNum); }

        public static string renrelia_coinData_getRtnCd(int coinDataNum) { return P<string>(coinDataNum); }
        public static string renrelia_coinData_getRtnPaySeq(int coinDataNum) { return P<string>(coinDataNum); }
        public static long renrelia_coinData_getChrg1Amt(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg2Amt(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg3Amt(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg4Amt(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getMinusAmt(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg1Bal(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg2Bal(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg3Bal(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getChrg4Bal(int coinDataNum) { return P<long>(coinDataNum); }
        public static long renrelia_coinData_getMinusBal(int coinDataNum) { return P<long>(coinDataNum); }

        public static string renrelia_coinUseHistory_getCancelFg(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getChrg1Bal(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getChrg2Bal(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getChrg3Bal(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getChrg4Bal(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getCoinBal(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getCpId(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getItemId(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getMemo(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getMgrId(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static long renrelia_coinUseHistory_getPayAmt(int coinUseHistoryNum) { return P<long>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getPayDate(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getPaySeq(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getPgId(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getReqDocno(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getReserved(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static int renrelia_coinUseHistory_getRowCnt(int coinUseHistoryNum) { return P<int>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getTitle(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static int renrelia_coinUseHistory_getTotalCnt(int coinUseHistoryNum) { return P<int>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_getTrType(int coinUseHistoryNum) { return P<string>(coinUseHistoryNum); }
        public static string renrelia_coinUseHistory_toString(int coinUseHistoryNum) { return Describe(coinUseHistoryNum); }

        public static string renrelia_coinChargeHistory_getPkgSeq(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getPaySeq(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getTrType(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getPayAmt(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getCoinBal(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg1Bal(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg2Bal(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg3Bal(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg4Bal(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg1Amt(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg2Amt(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg3Amt(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static long renrelia_coinChargeHistory_getChrg4Amt(int chargeCoinHistoryNum) { return P<long>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getPgId(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getCpId(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getMemo(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getMgrId(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getItemId(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getTitle(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getPayDate(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getCancelFg(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getChargeItemId(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getCurrency(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getLocation(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getAuthNo(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static string renrelia_coinChargeHistory_getAuthDate(int chargeCoinHistoryNum) { return P<string>(chargeCoinHistoryNum); }
        public static int renrelia_coinChargeHistory_getRowCnt(int chargeCoinHistoryNum) { return P<int>(chargeCoinHistoryNum); }
        public static int renrelia_coinChargeHistory_getTotalCnt(int chargeCoinHistoryNum) { return P<int>(chargeCoinHistoryNum); }

        static void ResetCommerce()
        {
            products.Clear();
            PayPurchases = false;
            deliveries.Clear();
            transactions.Clear();
            nextSequence = 7000001;
            nextTransaction = 9000001;
            Array.Clear(coinBalance, 0, coinBalance.Length);
            chargeHistory.Clear();
            useHistory.Clear();
            nextPaySeq = 1;
        }
    }
}
