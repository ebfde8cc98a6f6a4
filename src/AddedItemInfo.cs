/*
 * Plain data pairing an item ID with its level.
 */
using UnityEngine;

public class AddedItemInfo
{
    public int ID;
    public int Level;
}
