/*
 * Creates the ItemLogicBase subclass named "ItemLogic_" + itemID by reflection, e.g. 209 gives
 * ItemLogic_209, and initializes it.
 */
using System;

public class ItemLogicFactory
{
	public ItemLogicFactory()
	{
	}

	public static ItemLogicBase GetItemLogic(ItemLogic logic, int itemID = 1, int itemLevel = 1)
	{
		ItemLogicBase itemLogicBase = (ItemLogicBase)Activator.CreateInstance(Type.GetType(string.Concat("ItemLogic_", itemID)));
		itemLogicBase.Init(logic, itemID, itemLevel);
		return itemLogicBase;
	}
}
