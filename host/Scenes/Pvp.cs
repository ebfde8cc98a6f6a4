// "PVP": the room screen, opened by TestNetManager_1's GUI "PVP" button in the Main Menu. TestPVPManager loads the
// scene a connection asks for; the buttons create or join a room through the persistent TestNetManager (the boss
// room) or TestNetManager_1 (two peers), joining the address the Address label holds: this machine.
using UnityEngine;

static partial class Scenes
{
	static partial void Pvp()
	{
		GameObject root = Build.UiRoot("UI Root");
		TestPVPManager pvp = Build.Add<TestPVPManager>(root);
		UILabel address = Build.Label(root.transform, "Address", "127.0.0.1");
		Build.Button(root.transform, "Create_Room", () => TestNetManager.Instance.CreateRoom(pvp.mName));
		Build.Button(root.transform, "Join_Game", () => TestNetManager.Instance.JoinGame(address.text));
		Build.Button(root.transform, "Start_Game", TestNetManager.Instance, "PostStartGame");
		Build.Button(root.transform, "Create_Room_1", () => TestNetManager_1.Instance.CreateRoom(pvp.mName));
		Build.Button(root.transform, "Join_Game_1", () => TestNetManager_1.Instance.JoinGame(address.text));
	}
}
