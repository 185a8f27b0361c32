/// <summary>
/// Shared flag, false by default; a test expects pay setup on the cyberTV channel to set it.
/// </summary>
public class ControlUITVG
{
	public static bool iscyber = false;
}
