/*
 * True only when running in the Windows editor.
 */
using UnityEngine;

public static class Util
{
	public static bool IsPlatformWindows ()
	{
		return Application.platform == RuntimePlatform.WindowsEditor;
	}
}
