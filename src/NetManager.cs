/// <summary>
/// Login state lives in static fields that default to a visitor with age and monthly pay 0. The
/// getters return the fields as they are, so setting the fields directly is how the tests drive
/// CanPay.
/// </summary>
public enum LoginType
{
	Vistor,
	Account
}

public class Character
{
	public long Id;
}

// The state that the game server's login fills.
public static class NetManager
{
	public static LoginType logintype = LoginType.Vistor;
	public static int visitoryType;
	public static int loginAge;
	public static long payMoneyOfMonth;
	public static Character character = new Character();
	public static string Account = "";

	public static int GetLoginAge ()
	{
		return loginAge;
	}

	public static long GetPayMoneyOfMonth ()
	{
		return payMoneyOfMonth;
	}
}
