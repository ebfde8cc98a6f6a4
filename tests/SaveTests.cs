using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static string SaveFile { get { return Application.persistentDataPath + Saver.Instance.saveName; } }

	[Fact]
	public void EncryptedSaveRoundTrips()
	{
		TestGame.Fresh();
		Saver.Instance.InitSave();
		int gold = Saver.Instance.MyTotal_Gold;
		Assert.DoesNotContain("MyTotal_Gold", File.ReadAllText(SaveFile));
		Saver.Instance.AddWealth(WealthType.Gold, 250, true);
		Saver.Instance.InitSave();
		Assert.Equal(gold + 250, Saver.Instance.MyTotal_Gold);
	}

	[Fact]
	public void TamperedSaveIsResetToStartUpSave()
	{
		TestGame.Fresh();
		Saver.Instance.InitSave();
		int gold = Saver.Instance.MyTotal_Gold;
		Saver.Instance.AddWealth(WealthType.Gold, 250, true);
		File.AppendAllText(SaveFile, "A");
		Saver.Instance.InitSave();
		Assert.Equal(gold, Saver.Instance.MyTotal_Gold);
	}
}
