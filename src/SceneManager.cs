/*
 * Holds each scene's name as a string constant so scene-loading code shares one spelling.
 */
using UnityEngine;

public class SceneManager
{
    public const string Scene_FirstLoading = "First Loading";
    public const string Scene_MainMenu = "Main Menu";
    public const string Scene_Store = "Store Scene";
    public const string Scene_Maps = "Map Scene";
    public const string Scene_GameLoading = "Game Loading";
    public const string Scene_Story = "Story";
    public const string Scene_GameMain = "GameMain";
}
