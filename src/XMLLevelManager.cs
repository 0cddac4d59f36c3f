/*
 * Uses Windows Forms dialogs to let the user pick XML files, then writes or reads level text at
 * the chosen path. One save dialog and one open dialog are shared statics, reused across calls,
 * and both are filtered to .xml files.
 */
using System.Windows.Forms;

public static class XMLLevelManager
{

	/// <summary>
	/// Static field initialisers run before this body, so both dialogs already exist here even
	/// though they are declared below.
	/// </summary>
	static XMLLevelManager()
	{
		SaveFileDialog.Filter = "Pliki XML | *.xml";
		OpenFileDialog.Filter = "Pliki XML | *.xml";
	}

	private static readonly SaveFileDialog SaveFileDialog = new SaveFileDialog();
	private static readonly OpenFileDialog OpenFileDialog = new OpenFileDialog();

	public static void WriteLevelToXml(string level)
	{
		// If the user cancels, nothing is written.
		if (SaveFileDialog.ShowDialog() == DialogResult.OK)
		{
			WriteToFile(SaveFileDialog.FileName, level);
		}
	}

	public static string GetFileFromUser()
	{
		return OpenFileDialog.ShowDialog() == DialogResult.OK ? OpenFileDialog.FileName : string.Empty;
	}

	public static string ReadLevelDataFromFile(string levelDataPath)
	{
		return ReadFromFile(levelDataPath);
	}

	#region help metods

	/// <summary>
	/// Any existing file is deleted and then recreated. WriteLine adds a line break after the text.
	/// </summary>
	private static void WriteToFile(string path, string text)
	{
		// spr czy istnieje
		if (System.IO.File.Exists(path))
		{
			//usuwamy
			System.IO.File.Delete(path);
		}

		System.IO.StreamWriter writer = System.IO.File.CreateText(path);
		writer.WriteLine(text);
		writer.Close();
	}

	/// <summary>
	/// A missing or empty path, such as the one returned when the dialog is cancelled, yields an
	/// empty string.
	/// </summary>
	private static string ReadFromFile(string path)
	{
		var text = string.Empty;

		if (System.IO.File.Exists(path))
		{
			using (var sr = new System.IO.StreamReader(path))
			{
				text = sr.ReadToEnd();
			}
		}

		return text;
	}

	#endregion
}
