/*
 * xUnit tests of GSDKpay: shop lists per channel, CanPay's limits, the refusal notice, and what
 * paid and unpaid purchases do in HANDLE and INTERNET mode. Field initializers and the constructor
 * run for every test. They replace the GSDK instance and the save data and reset login, net mode,
 * red point and panel visibility, because all of these are shared statics.
 */
using System.IO;
using System.Linq;
using FairyGUI;
using GSDKUnityLib;
using Xunit;

public class GSDKpayTests
{
	GSDKpay pay = GSDKpay.GetInstance();
	/// <summary>
	/// The test's savedata and GameManager's are one object, so rewards given through GameManager
	/// show up here.
	/// </summary>
	SaveData savedata = GameManager.GetInstance().savedata = new SaveData();
	GComponent notice = NoticePanel.GetInstance().gcom;

	public GSDKpayTests ()
	{
		GSDK.Instance = new GSDK();
		GameManager.GetInstance().gamenettype = GameNetType.INTERNET;
		NetManager.logintype = LoginType.Account;
		NetManager.loginAge = 30;
		NetManager.payMoneyOfMonth = 0;
		MainMenu.GetInstance().saveRedPoint = false;
		notice.visible = false;
		BindPanel.GetInstance().Show(false);
	}

	[Theory]
	[InlineData("", "1,2,3,4,5,6")]
	[InlineData("HneGameTV", "1,2,8,4,5,9")]
	[InlineData("AheGameTV1", "1,2,2,4,5,5")]
	[InlineData("HbeGameTV", "11,12,12,13,14,14")]
	[InlineData("SceGameTV", "3,3,3,6,6,6")]
	public void ShopListFollowsTheChannel (string channel, string ids)
	{
		GSDK.Instance.GSDKChannelName = channel;
		pay.Init();
		Assert.Equal(ids, string.Join(",", pay.myPayPropList.Select(p => p.id)));
		// The first shop entry must equal prop[id - 1], so ids count from 1.
		Assert.Equal(pay.prop[pay.myPayPropList[0].id - 1], pay.myShopList[0]);
		Assert.Equal("元", pay.myPayPropList[0].ExchangeName);
		Assert.Equal(pay.myPayPropList[0].price / 100, pay.myPayPropList[0].ExchangePrice);
	}

	[Fact]
	public void ExchangePriceAndCyberChannelComeFromTheSdk ()
	{
		GSDK.Instance.GSDKChannelName = "cyberTV";
		GSDK.Instance.exchangeName = "Points";
		GSDK.Instance.exchangeRate = 0.5f;
		pay.Init();
		Assert.True(ControlUITVG.iscyber);
		Assert.Equal("Points", pay.getProp(2).ExchangeName);
		Assert.Equal(500, pay.getProp(2).ExchangePrice);
	}

	[Theory]
	[InlineData(LoginType.Vistor, 1, 30, 0, false)]
	[InlineData(LoginType.Vistor, 2, 30, 19500, true)]
	[InlineData(LoginType.Vistor, 2, 30, 19600, false)]
	[InlineData(LoginType.Vistor, 0, 30, 100000, true)]
	[InlineData(LoginType.Account, 0, 7, 0, false)]
	[InlineData(LoginType.Account, 0, 15, 19600, false)]
	[InlineData(LoginType.Account, 0, 17, 39500, true)]
	[InlineData(LoginType.Account, 0, 17, 39600, false)]
	[InlineData(LoginType.Account, 0, 18, 100000, true)]
	public void CanPayKeepsTheVisitorAndAgeLimits (LoginType logintype, int visitoryType, int age, long paidthismonth, bool canpay)
	{
		NetManager.logintype = logintype;
		NetManager.visitoryType = visitoryType;
		NetManager.loginAge = age;
		NetManager.payMoneyOfMonth = paidthismonth;
		// An empty string means allowed and anything else is the refusal message. An account aged
		// 17 may pay at 39500 this month but not at 39600, and in HANDLE mode every row is
		// allowed.
		Assert.Equal(canpay, pay.CanPay(1) == "");
		GameManager.GetInstance().gamenettype = GameNetType.HANDLE;
		Assert.Equal("", pay.CanPay(1));
	}

	[Theory]
	[InlineData(LoginType.Vistor)]
	[InlineData(LoginType.Account)]
	public void RefusalShowsTheNoticeAndForAVisitorItsOkOpensBinding (LoginType logintype)
	{
		NetManager.logintype = logintype;
		NetManager.visitoryType = 1;
		NetManager.loginAge = 7;
		pay.CallPay(1, null);
		Assert.True(notice.visible);
		// The notice shows CanPay's message; only a visitor gets cancel, and only for a visitor
		// does ok open the bind panel.
		Assert.Equal(pay.CanPay(1), notice.GetChild("msg").text);
		bool visitor = logintype == LoginType.Vistor;
		Assert.Equal(visitor, notice.GetChild("cancel").visible);
		notice.GetChild("ok").asButton.onClick.Call();
		Assert.False(notice.visible);
		Assert.Equal(visitor, BindPanel.GetInstance().gcom.visible);
	}

	[Fact]
	public void PaidPurchasesInHandleModeGiveTheirRewardsCountAndSave ()
	{
		GameManager.GetInstance().gamenettype = GameNetType.HANDLE;
		File.Delete(GameManager.savepath);
		// paySucceeds is still false here, so this purchase gives nothing.
		pay.CallPay(1, null);
		Assert.Equal(0, savedata.diamond);
		GSDK.Instance.paySucceeds = true;
		bool called = false;
		pay.CallPay(1, (info, result) => called = true);
		Assert.True(called);
		Assert.True(MainMenu.GetInstance().saveRedPoint);
		MainMenu.GetInstance().saveRedPoint = false;
		pay.CallPay(4, null);
		pay.CallPay(7, null);
		Assert.False(MainMenu.GetInstance().saveRedPoint);
		// Purchases 1, 4 and 7 add these totals; only the last call's rewards remain to show, and
		// a new GameManager reads 1500 paid back from the saved file.
		Assert.Equal(new[] { 50, 50000, 150 }, new[] { savedata.diamond, savedata.coin, savedata.power });
		Assert.Equal(RewardType.Power, Assert.Single(ShowAllRewardManager.GetInstance().showlist).type);
		Assert.Equal("1500", new GameManager().savedata.GetAction("pay"));
	}

	[Fact]
	public void PaidPurchaseOnlineIsSentByMail ()
	{
		GSDK.Instance.paySucceeds = true;
		pay.CallPay(1, null);
		// In INTERNET mode nothing is added locally; only the pay total grows and the notice shows
		// the mail message.
		Assert.Equal(0, savedata.diamond);
		Assert.Equal("500", savedata.GetAction("pay"));
		Assert.Equal("购买成功\n请前往邮箱领取奖励", notice.GetChild("msg").text);
	}

	[Fact]
	public void UnfinishedOrdersAreKeptUntilTheirPaymentSucceeds ()
	{
		GSDK.Instance.openCheckOrder = true;
		pay.Init();
		GSDK.Instance.CheckOrder("A1");
		GSDK.Instance.CheckOrder("order1");
		GSDK.Instance.paySucceeds = true;
		pay.CallPay(1, null);
		// Each test gets a new GSDK, so this payment's id is order1 and removes that entry, while
		// A1 stays.
		Assert.Equal("A1", Assert.Single(savedata.paystrlist).orderid);
	}
}
