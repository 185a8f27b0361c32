/*
 * Wraps GSDK payment behind a singleton created lazily by GetInstance. Init reads the channel
 * settings, builds the shop from one of five prop-id sets and, when order checking is on or the
 * game runs in the Windows editor, registers returnCheckOrder so that reported order ids are saved
 * for later recovery. CallPay checks the monthly spending limits in CanPay, and onpay then fills
 * the shared payinfo from the prop table and starts the async payment. On success, BuySuccess
 * grants diamonds, coins or power and the pending order record is deleted. The cancontrol flag
 * blocks a second payment until the pay callback sets it back.
 */
using System;
using System.Collections.Generic;
using System.Net;
using GSDKUnityLib;
using GSDKUnityLib.Pay;
using UnityEngine;

/// <summary>
/// One parsed row of the prop table. The price is in hundredths of the exchange unit, since
/// strToPayProp and BuySuccess divide it by 100.
/// </summary>
public class PayProp
{
	public int id;
	public int price;
	public string Name;
	public string Des;
	public int addDiamond;
	public int addCoin;
	public string ExchangeName;
	public float ExchangePrice = 0;

	public PayProp()
	{
	}
}

public class GSDKpay
{
	/// <summary>
	/// A single instance shared by every onpay and by returnCheckOrder, so it holds whatever prop
	/// was prepared most recently.
	/// </summary>
	GSDKUnityLib.Pay.PayInfo payinfo = new GSDKUnityLib.Pay.PayInfo();
	public Action<GSDKUnityLib.Pay.PayInfo, GSDKUnityLib.Pay.PayResultInfo> payCallback;
	private bool cancontrol = true;
	public List<PayProp> myPayPropList = new List<PayProp>();

	//第一套支付方案
	int[] propIDList1 = new int[] { 1, 2, 3, 4, 5, 6 };
	//第二套支付方案
	int[] propIDList2 = new int[] { 1, 2, 8, 4, 5, 9 };
	//第三套支付方案
	int[] propIDList3 = new int[] { 1, 2, 2, 4, 5, 5 };
	//第四套支付方案
	int[] propIDList4 = new int[] { 11, 12, 12, 13, 14, 14 };
	//第五套支付方案
	int[] propIDList5 = new int[] { 3, 3, 3, 6, 6, 6 };

	/// <summary>
	/// Each row holds id, price, name, description, diamonds added and coins added. Row n-1 holds
	/// id n, so every lookup indexes with propID - 1.
	/// </summary>
	public string[][] prop = new string[][]
	{
		new string[]{"001","500","50钻石","购买","50","0"},
		new string[]{"002","1000","100钻石","购买","100","0"},
		new string[]{"003","2000","250钻石","购买","250","0"},
		new string[]{"004","500","5万金币","购买","0","50000"},
		new string[]{"005","1000","10万金币","购买","0","100000"},
		new string[]{"006","2000","25万金币","购买","0","250000"},
		new string[]{"007","500","150体力","购买","0","0"},
		new string[]{"008","1500","200钻石","购买","200","0"},
		new string[]{"009","1500","20万金币","购买","0","200000"},
		new string[]{"010","200","60体力","购买","0","0"},
		new string[]{"011","200","25钻石","购买","25","0"},
		new string[]{"012","300","40钻石","购买","40","0"},
		new string[]{"013","200","25000金币","购买","0","25000"},
		new string[]{"014","300","40000金币","购买","0","40000"},
		new string[]{"015","10","1钻石","购买","1","0"}
	};

	public string[][] myShopList;
	private static GSDKpay _instance = null;

	public static GSDKpay GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new GSDKpay();
		}
		return _instance;
	}

	/// <summary>
	/// Only reports whether GetInstance has created the instance. Init may still not have run.
	/// </summary>
	public static bool IsInited ()
	{
		if (_instance == null)
		{
			return false;
		}
		return true;
	}

	public static bool IsCheckOrder = false;
	/// <summary>
	/// When true on Windows, the pay callback forces the status to FAIL so the order-recovery path
	/// can be exercised.
	/// </summary>
	private static bool openWindowsCheckOrder = false;
	/// <summary>
	/// Any value above zero makes onpay replace the requested prop with id 15, which has a price of
	/// 10.
	/// </summary>
	public static int openTestPay = 0;
	public static bool IsInternalNetwork = false;

	public void Init ()
	{
		Debug.Log("GSDKChannelName:"+GSDK.Instance.GSDKChannelName);
		Debug.Log("IsInternalNetworkPlatform:" + GSDK.Instance.IsInternalNetworkPlatform());

		IsInternalNetwork = GSDK.Instance.IsInternalNetworkPlatform();

		GetShopList();

		if (GSDK.Instance.GSDKChannelName == "cyberTV")
		{
			ControlUITVG.iscyber = true;
		}
		GSDKpay.IsCheckOrder = GSDK.Instance.GetIsOpenCheckOrder();
		Debug.Log("GSDK.Instance.GetIsOpenCheckOrder() :: "+ GSDKpay.IsCheckOrder);
		if (GSDKpay.IsCheckOrder)
		{
			Debug.Log("开启补单~~");
		}
		if (GameManager.isLocalGift())
		{
			IsInternalNetwork = true;
		}
		if (GSDKpay.IsCheckOrder || Application.platform == RuntimePlatform.WindowsEditor)
		{
			GSDK.Instance.SetReturnCheckOrder(returnCheckOrder);
		}
	}

	public void returnCheckOrder (string checkorder)
	{
		Debug.Log("gsdkpay returnCheckOrder:" + checkorder);
		// Empty or null ids are ignored, and only a real id is recorded as a pending order.
		if (string.IsNullOrEmpty(checkorder) == false)//合法number
		{
			GSDKUnityLib.Pay.PayResultInfo info = new GSDKUnityLib.Pay.PayResultInfo();
			info.OrderIDStr = checkorder;
			// Uses the shared payinfo, so the recorded prop id is that of the last payment
			// prepared by onpay.
			GSDKpay.RecordPayStr(payinfo, info);
		}
	}

	public static void RecordPayStr (GSDKUnityLib.Pay.PayInfo payInfo, GSDKUnityLib.Pay.PayResultInfo payResult)
	{
		if (payResult.OrderIDStr != string.Empty)
		{
			paystrInfo info;
			info = new paystrInfo();
			info.hasSendMessage = false;
			info.orderid = payResult.OrderIDStr;
			info.propid = payInfo.PropID;
			Debug.Log ("记录订单号" + payResult.OrderIDStr + "订单字符串长度" + payResult.OrderIDStr.Length);

			// Stored with hasSendMessage set to false.
			GameManager.GetInstance().savedata.InsertPayStr(info);

		}
	}

	//自定义支付方案参数
	public int[] GetPropList ()
	{
		//选择支付方案
		int[] ret = propIDList1;
		// Channels not matched here fall back to propIDList1. Some sets repeat an id, for example
		// propIDList3 has 2 twice, which gives two identical shop entries.
		if (GSDK.Instance.GSDKChannelName == "HneGameTV")
		{
			ret = propIDList2;
		}
		else if (GSDK.Instance.GSDKChannelName == "AheGameTV1")
		{
			ret = propIDList3;
		}
		else if (GSDK.Instance.GSDKChannelName == "HbeGameTV")
		{
			ret = propIDList4;
		}
		else if (GSDK.Instance.GSDKChannelName == "SceGameTV")
		{
			ret = propIDList5;
		}
		return ret;
	}

	public PayProp getProp (int propid)
	{
		// propid is 1-based: 1 maps to row 0, and 0 or anything above 15 throws an index
		// exception.
		PayProp ret = strToPayProp (prop [propid - 1]);
		return ret;
	}

	public PayProp strToPayProp (string[] strs)
	{
		PayProp ret = new PayProp();
		ret.id = int.Parse(strs[0]);
		ret.price = int.Parse(strs[1]);
		ret.Name = strs[2];
		ret.Des = strs[3];
		ret.addDiamond = int.Parse(strs[4]);
		ret.addCoin = int.Parse(strs[5]);
		// With Currency the price is divided by 100 using integers, so 1500 becomes 15. Otherwise
		// GSDK supplies the unit name and converts the price.
		if (GSDK.Instance.GetExchangeName() == "Currency")
		{
			ret.ExchangeName = "元";
			ret.ExchangePrice = ret.price/100;
		}
		else
		{
			ret.ExchangeName = GSDK.Instance.GetExchangeName();
			ret.ExchangePrice = GSDK.Instance.GetExchangePrice(ret.price);
		}
		return ret;
	}

	private void GetShopList ()
	{
		int[] prolist = GetPropList();
		myShopList = new string[prolist.Length][];
		myPayPropList.Clear();
		for (int i = 0; i < prolist.Length; i++)
		{
			// Stores a reference to the prop row, not a copy.
			myShopList[i] = prop[prolist [i] - 1];
			PayProp info = strToPayProp(myShopList[i]);
			myPayPropList.Add(info);
		}
	}

	public void CallPay (int propID, Action<GSDKUnityLib.Pay.PayInfo, GSDKUnityLib.Pay.PayResultInfo> Callback)
	{
		string msg = CanPay(propID);
		if (msg.Equals(string.Empty))
		{
			Debug.Log("can pay");
			// While a payment is pending, cancontrol is false and the call returns without any
			// notice. Two channels skip this gate.
			if (cancontrol || GSDK.Instance.GSDKChannelName == "leTV" || GSDK.Instance.GSDKChannelName == "miTV")
			{
				cancontrol = false;
			}
			else
			{
				return;
			}
			payCallback = Callback;
			onpay(propID);
		}
		else
		{
			// Visitors get a notice whose confirm action opens the bind panel.
			if (NetManager.logintype == LoginType.Vistor)
			{
				NoticePanel.GetInstance().Refresh(msg, true, () =>{
					BindPanel.GetInstance().Show(true);
				});
			}
			else
			{
				NoticePanel.GetInstance().Refresh(msg, false, null);
			}
		}
	}

	public string CanPay (int propID)
	{
		// Limits apply only in INTERNET mode. Any other mode returns an empty string, which means
		// the payment is allowed.
		if (GameManager.GetInstance().gamenettype == GameNetType.INTERNET)
		{
			long rmb = long.Parse(prop[propID - 1][1]);
			int age = NetManager.GetLoginAge();
			if (NetManager.logintype == LoginType.Vistor)
			{
				//游客登陆
				if (NetManager.visitoryType == 1)
				{
					// Visitor type 1 is refused before any amount is checked.
					return "游客无法充值\n绑定帐号后可继续充值";
				}
			}
			else if (age < 8)
			{
				return "年龄未满8周岁,无法充值";
			}
			// int.MaxValue leaves players aged 18 or over effectively unlimited. Ages 8 to 15 are
			// capped at 20000 and ages 16 to 17 at 40000 per month.
			int payrmb = int.MaxValue;
			string showerror = string.Empty;
			if (NetManager.logintype == LoginType.Vistor)
			{
				//游客登陆
				switch (NetManager.visitoryType)
				{
				case 2:
					payrmb = 20000;
					break;
				default:
					// Visitor types other than 1 and 2 return here and skip the amount check.
					return string.Empty;

				}
				showerror = "本月充值已达上限\n绑定帐号后可继续充值";
			}
			else
			{
				//正常登陆
				if (age >= 8 && age < 16)
				{
					payrmb = 20000;
				}
				else if (age >= 16 && age < 18)
				{
					payrmb = 40000;
				}
				showerror = "根据防沉迷规定\n本月充值已达上限";
			}
			// For example, an age-12 player who has paid 19000 this month and buys prop 3 (2000)
			// reaches 21000, which is above 20000, so the limit message is returned.
			if (NetManager.GetPayMoneyOfMonth() + rmb <= payrmb)
			{
				return string.Empty;
			}
			else
			{
				return showerror;
			}
		}
		return string.Empty;
	}

	private void onpay (int propID)
	{
		if (openTestPay > 0)
		{
			propID = 15;
		}
		payinfo.PropID = prop [propID - 1][0];
		payinfo.PriceInCurrency = long.Parse(prop [propID - 1][1]);

		if (GSDK.Instance.GSDKChannelName == "AheGameTV")
		{
			payinfo.PropName = "花样联盟_" + prop [propID - 1][2];
		}
		else
		{
			payinfo.PropName = prop [propID - 1][2];
		}

		payinfo.PropDesc = prop [propID - 1][3];
		// Offline payments use "0" for both the user id and the account.
		if (GameManager.GetInstance().gamenettype == GameNetType.INTERNET)
		{
			payinfo.UserID = NetManager.character.Id.ToString();
			payinfo.ServerID = "11001";
			payinfo.UserAccount = NetManager.Account;
		}
		else
		{
			payinfo.UserID = "0";
			payinfo.UserAccount = "0";
		}

		GSDK.Instance.StartPayAsync (payinfo, (GSDKUnityLib.Pay.PayResultInfo payResult) => {
			// Reset first for every status, so a failed or cancelled payment also reopens CallPay.
			cancontrol = true;

			if (Util.IsPlatformWindows () && openWindowsCheckOrder)
			{
				//模拟支付失败
				Debug.Log("补单测试,使支付失败！");
				payResult.Status = EPayResultStatus.FAIL;
			}
			if (payResult.Status == EPayResultStatus.SUCCESS) {
				Debug.Log("支付成功~~");
				BuySuccess(payinfo);
				// On success the saved pending order with this id is removed.
				GameManager.GetInstance().savedata.DeletePayStr(payResult.OrderIDStr);
				if (payCallback != null)
				{
					payCallback(payinfo, payResult);
					payCallback = null;
				}
				GameManager.GetInstance().savedata.ClearSendCount();
			}
			else if (payResult.Status == EPayResultStatus.CANCEL) {
				Debug.Log("支付取消~~");
			}
			else {
				Debug.Log("支付失败~~");
			}
			// Also clears the callback after a cancel or failure, so the caller's callback runs
			// only on success.
			if (payCallback != null)
			{
				payCallback = null;
			}
		});
	}

	public void BuySuccess (GSDKUnityLib.Pay.PayInfo info)
	{
		cancontrol = true;
		// Ids beyond the table, such as "016", grant nothing. cancontrol has already been reset
		// before this check.
		if (int.Parse(info.PropID) > prop.Length)
		{
			return;
		}
		string[] tempProps = prop[int.Parse(info.PropID) - 1];
		int rmb = int.Parse(tempProps[1]) / 100;
		int getDiamond = int.Parse(tempProps[4]);
		int getCoin = int.Parse(tempProps[5]);

		Debug.Log("充值成功 PropID = " + info.PropID + " rmb(分)= " + tempProps[1] + " getDiamond:" + getDiamond + " getCoin:" + getCoin);
		GameManager.GetInstance().savedata.AddPayCount(int.Parse(tempProps[1]));//充值金额
		// saveRedPoint is set when the saved "pay" action value equals this purchase's price.
		if(int.Parse(GameManager.GetInstance().savedata.GetAction("pay")) == int.Parse(tempProps[1]))
		{
			MainMenu.GetInstance().saveRedPoint = true;
		}
		List<Reward> rewardlist=new List<Reward>();
		if (getDiamond > 0)
		{
			Reward reward = new Reward(RewardType.Diamond, 0, getDiamond);
			rewardlist.Add(reward);
		}
		if (getCoin > 0)
		{
			Reward reward = new Reward(RewardType.Coin, 0, getCoin);
			rewardlist.Add(reward);
		}
		// Props 7 and 10 carry no diamonds or coins in the table, so their power amounts of 150
		// and 60 come only from here.
		if (info.PropID == "007")
		{
			Reward reward = new Reward(RewardType.Power, 0, 150);
			rewardlist.Add(reward);
		}
		else if (info.PropID == "010")
		{
			Reward reward = new Reward(RewardType.Power, 0, 60);
			rewardlist.Add(reward);
		}
		if (rewardlist.Count>0)
		{
			// In the Windows editor or HANDLE mode, the rewards are granted and shown at once.
			// Otherwise only a notice is shown and nothing is granted here.
			if (Application.platform.Equals (RuntimePlatform.WindowsEditor) || GameManager.GetInstance ().gamenettype == GameNetType.HANDLE)
			{
				Debug.Log("直接发货");
				var list = GameManager.GetInstance().ToGetReward(rewardlist, true);
				ShowAllRewardManager.GetInstance().BeginShow(list, false);
			}
			else
			{
				NoticePanel.GetInstance().Refresh("购买成功\n请前往邮箱领取奖励", false, null);
			}
		}
		// The game is saved even when the reward list is empty.
		MainMenu.GetInstance().SaveGame();
	}
}

/// <summary>
/// Pairs a WebRequest with the callback that receives its text. html starts empty.
/// </summary>
struct HttpGetStringQueueInfo
{
	public string html;
	public Action<string> action;
	public WebRequest request;

	public HttpGetStringQueueInfo (WebRequest rs, Action<string> a)
	{
		action = a;
		request = rs;
		html = string.Empty;
	}
}
