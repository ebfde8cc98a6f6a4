/*
 * One slot of a store slot bar (see BaseEquipper): the icon of what is equipped there and the
 * unload mark drawn over it.
 */
using UnityEngine;

[System.Serializable]
public class EquipSlot
{
	public UISprite Icon;
	public UISprite UnloadIcon;
}
