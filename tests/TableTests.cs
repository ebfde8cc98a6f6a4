/*
 * Checks OOFormArray, a tab-separated table whose first row names the columns and whose first
 * column keys the rows. The tests cover lookups by name or index, defaults for bad or missing
 * cells, writing cells and reading ToString output back, and filling objects from a game data
 * table.
 */
using Xunit;

public class TableTests
{
	/// <summary>
	/// Four rows in all: the header at row 0, a row starting with "//" that is kept as an ordinary
	/// row at row 1, and keys 101 and 102 at rows 2 and 3. The "x" and the empty Rate in row 3
	/// exercise the defaults.
	/// </summary>
	const string Text = "ID\tName\tAttack\tRate\n//\tcomment\t\t\n101\tRifle\t12\t0.5\n102\tCannon\tx\t\n";

	[Fact]
	public void ReadsHeaderKeysAndCellsByNameOrIndex()
	{
		OOFormArray t = OOFormArray.GetForm(Text);
		Assert.Equal(4, t.mRowCount);
		Assert.Equal(4, t.mColumnCount);
		Assert.Equal(2, t.GetRow("101"));
		Assert.Equal(-1, t.GetRow("999"));
		Assert.Equal(2, t.GetColumn("Attack"));
		Assert.Equal(-1, t.GetColumn("Nope"));
		t.SetCurrentRow(2);
		Assert.Equal("Rifle", t.GetString("Name"));
		Assert.Equal(12, t.GetInt(2));
		Assert.Equal(0.5f, t.GetFloat("Rate"));
		Assert.Equal("Cannon", t.GetString("Name", "102"));
		Assert.StartsWith("//", t.GetString(0, 1));
	}

	[Fact]
	public void LenientReadsGiveDefaults()
	{
		OOFormArray t = OOFormArray.GetForm(Text);
		t.SetCurrentRow(0);
		Assert.Equal(0, t.GetInt("ID"));
		t.SetCurrentRow(3);
		Assert.Equal(0, t.GetInt("Attack"));
		Assert.Equal(0f, t.GetFloat("Rate"));
		t.SetCurrentRow(t.mRowCount);
		Assert.Equal("", t.GetString(0));
		Assert.Equal(0, t.GetInt("Attack", 99));
		Assert.False(t.GetBool("Name", "101"));
	}

	[Fact]
	public void WritesRowsAndRoundTripsThroughText()
	{
		OOFormArray t = OOFormArray.GetForm("Key\tValue\nGold\t5\n");
		t.InsertRow(t.mRowCount);
		t.SetString("Note", 0, t.mRowCount - 1);
		// The test adds the new row's key to mRowDic itself so the next SetString can address the
		// row as "Note".
		t.mRowDic["Note"] = t.mRowCount - 1;
		t.SetString("a,b {\"x\":1}", "Value", "Note");
		t.SetInt(7, "Value", "Gold");
		// The bool written over the int in the same cell is the value that survives the round
		// trip.
		t.SetBool(true, "Value", "Gold");
		OOFormArray back = OOFormArray.GetForm(t.ToString());
		Assert.Equal(3, back.mRowCount);
		Assert.Equal("a,b {\"x\":1}", back.GetString("Value", "Note"));
		Assert.True(back.GetBool("Value", "Gold"));
	}

	[Fact]
	public void FillsObjectsFromNamedColumns()
	{
		StoreWeapon w = TableLoad().GetObject<StoreWeapon>(1);
		Assert.Equal(102, w.ID);
		Assert.Equal(1, w.Level);
		Assert.Equal(200, w.Upgrade_Price);
	}

	static OOFormArray TableLoad()
	{
		TestGame.Fresh();
		return OOFormArray.ReadFromResources("TextAssets/GameDatas/store_weapon_infos");
	}
}
