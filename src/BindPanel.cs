/*
 * Lazy singleton panel built from the BindPanel view and hidden at creation; Show only toggles its
 * root visibility.
 */
using FairyGUI;

public class BindPanel : GPanelBase
{
	private static BindPanel _instance = null;

	public static BindPanel GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new BindPanel();
			_instance.Init(UIPackage.CreateObject("Main", "BindPanel").asCom);
			_instance.Show(false);
		}
		return _instance;
	}

	public void Show (bool show)
	{
		gcom.visible = show;
	}
}
