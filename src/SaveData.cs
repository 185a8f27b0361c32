/*
 * Save file contents, serialized with IncludeFields because all the data sits in public fields,
 * which System.Text.Json skips by default. DeletePayStr drops every pending pay entry with that
 * order id. actions keeps named int totals that GetAction returns as text, or "0" when absent, so
 * AddPayCount(500) on an empty save gives "500".
 */
using System.Collections.Generic;
using System.Text.Json;

public class paystrInfo
{
	public bool hasSendMessage;
	public string orderid;
	public string propid;
}

public class SaveData
{
	public static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	public int diamond;
	public int coin;
	public int power;
	public int sendcount;
	public List<paystrInfo> paystrlist = new List<paystrInfo>();
	public Dictionary<string, int> actions = new Dictionary<string, int>();

	public void InsertPayStr (paystrInfo info)
	{
		paystrlist.Add(info);
	}

	public void DeletePayStr (string orderid)
	{
		paystrlist.RemoveAll(p => p.orderid == orderid);
	}

	public void ClearSendCount ()
	{
		sendcount = 0;
	}

	public void AddPayCount (int fen)
	{
		actions["pay"] = int.Parse(GetAction("pay")) + fen;
	}

	public string GetAction (string action)
	{
		return actions.TryGetValue(action, out int count) ? count.ToString() : "0";
	}
}
