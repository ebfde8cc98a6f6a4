/*
 * Price and price type for one slot, by slot Type and position.
 */
using System;

public class StoreSlotsInfo
{
    public int Type;
    public int Pos;
    public float Price;
    public int PriceType;
}
