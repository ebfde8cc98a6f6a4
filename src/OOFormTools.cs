/*
 * Reads and writes whole text files as UTF-8; writing first creates a missing parent folder and
 * writes no byte-order mark.
 */
using System.IO;
using System.Text;

public class OOFormTools
{
	public static string ReadFileText(string path)
	{
		return File.ReadAllText(path, Encoding.UTF8);
	}

	public static void WriteFileText(string path, string text)
	{
		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
			Directory.CreateDirectory(dir);
		File.WriteAllText(path, text, new UTF8Encoding(false));
	}
}
