// Stand-in for the GSDK billing SDK, which can't run here. Its channel settings are plain values.
// It answers unpaid: a payment fails unless a test's own call sets paySucceeds.
using System;
using GSDKUnityLib.Pay;

namespace GSDKUnityLib
{
	public class GSDK
	{
		public static GSDK Instance = new GSDK();
		public string GSDKChannelName = "";
		public bool internalNetwork;
		public bool openCheckOrder;
		public string exchangeName = "Currency";
		public float exchangeRate = 1;
		public bool paySucceeds;
		public int orderCount;
		Action<string> returnCheckOrder;

		public bool IsInternalNetworkPlatform () => internalNetwork;
		public bool GetIsOpenCheckOrder () => openCheckOrder;
		public string GetExchangeName () => exchangeName;
		public float GetExchangePrice (int price) => price * exchangeRate;

		public void SetReturnCheckOrder (Action<string> callback)
		{
			returnCheckOrder = callback;
		}

		// Tells the game of an unfinished order.
		public void CheckOrder (string orderid)
		{
			returnCheckOrder?.Invoke(orderid);
		}

		public void StartPayAsync (PayInfo info, Action<PayResultInfo> callback)
		{
			PayResultInfo result = new PayResultInfo();
			result.OrderIDStr = "order" + ++orderCount;
			result.Status = paySucceeds ? EPayResultStatus.SUCCESS : EPayResultStatus.FAIL;
			callback(result);
		}
	}
}

namespace GSDKUnityLib.Pay
{
	public enum EPayResultStatus { SUCCESS, CANCEL, FAIL }

	public class PayInfo
	{
		public string PropID, PropName, PropDesc, UserID, ServerID, UserAccount;
		public long PriceInCurrency;
	}

	public class PayResultInfo
	{
		public string OrderIDStr = "";
		public EPayResultStatus Status;
	}
}
