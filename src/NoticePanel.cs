/*
 * Lazy singleton dialog built hidden from the NoticePanel view. Refresh sets the message, shows or
 * hides cancel, stores the ok action and shows the panel. Ok hides the panel before running the
 * stored action, while cancel only hides it. The action stays stored until the next Refresh.
 */
using System;
using FairyGUI;

public class NoticePanel : GPanelBase
{
	Action okAction;
	private static NoticePanel _instance = null;

	public static NoticePanel GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new NoticePanel();
			_instance.Init(UIPackage.CreateObject("Main", "NoticePanel").asCom);
		}
		return _instance;
	}

	public override void Init (GComponent c)
	{
		base.Init(c);
		gcom.visible = false;
		gcom.GetChild("ok").asButton.onClick.Add(() => {
			gcom.visible = false;
			okAction?.Invoke();
		});
		gcom.GetChild("cancel").asButton.onClick.Add(() => gcom.visible = false);
	}

	public void Refresh (string msg, bool showcancel, Action action)
	{
		gcom.GetChild("msg").text = msg;
		gcom.GetChild("cancel").visible = showcancel;
		okAction = action;
		gcom.visible = true;
	}
}
