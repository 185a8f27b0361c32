/*
 * Lazy singleton with a red-point flag. SaveGame writes the current save data to GameManager's
 * path with the same options used to load it.
 */
using System.IO;
using System.Text.Json;

public class MainMenu
{
	public bool saveRedPoint;
	private static MainMenu _instance = null;

	public static MainMenu GetInstance ()
	{
		if (_instance == null)
		{
			_instance = new MainMenu();
		}
		return _instance;
	}

	public void SaveGame ()
	{
		File.WriteAllText(GameManager.savepath, JsonSerializer.Serialize(GameManager.GetInstance().savedata, SaveData.options));
	}
}
