// The scenes the host can load, in build order, and the prefabs and assets it registers under Resources paths.
// Each scene's builder (host/Scenes/*.cs) creates only what that scene's scripts look up or are wired to.
using UnityEngine;

static partial class Scenes
{
	public static readonly string[] Names = { "First Loading", "Story", "Main Menu", "Map Scene", "Store Scene", "Game Loading", "GameMain", "PVP" };

	public static void Create(string name)
	{
		switch (name)
		{
			case "First Loading": FirstLoading(); break;
			case "Story": Story(); break;
			case "Game Loading": GameLoading(); break;
			case "Main Menu": MainMenu(); break;
			case "Map Scene": MapScene(); break;
			case "Store Scene": StoreScene(); break;
			case "GameMain": GameMain(); break;
			case "PVP": Pvp(); break;
			default: Debug.LogError("No scene named " + name); break;
		}
	}

	public static void RegisterAssets()
	{
		SharedAssets();
		AnimationAssets();
		MenuAssets();
		MapAssets();
		StoreAssets();
		PaymentAssets();
		GameMainAssets();
		PvpAssets();
		MiscAssets();
		FirstPlayAssets();
	}

	static partial void MainMenu();
	static partial void MapScene();
	static partial void StoreScene();
	static partial void GameMain();
	static partial void Pvp();
	static partial void MenuAssets();
	static partial void MapAssets();
	static partial void StoreAssets();
	static partial void PaymentAssets();
	static partial void GameMainAssets();
	static partial void PvpAssets();
	static partial void MiscAssets();
	static partial void FirstPlayAssets();
}
