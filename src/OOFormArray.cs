/*
 * Parses tab-separated text into rows of string cells, indexing the header row by name in
 * mColumnDic and each row's first cell in mRowDic, then reads or writes cells by index or by those
 * names. Reads go through Locate and Cell, which turn an unknown name or out-of-range index into
 * an empty cell, and the To* helpers map that to 0 or false. ToString writes the rows back in the
 * format GetForm reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// A table read from text: TAB between cells, newline between rows, row 0 the column names,
/// column 0 the row key. Reads of missing or unparsable cells give 0 / "" / false.
/// </summary>
public class OOFormArray
{
	/// <summary>
	/// Counts the header row too, so a header plus three data rows gives 4.
	/// </summary>
	public int mRowCount;
	public int mColumnCount;
	public Dictionary<string, int> mRowDic = new Dictionary<string, int>();

	private List<List<string>> mRows = new List<List<string>>();
	private Dictionary<string, int> mColumnDic = new Dictionary<string, int>();
	/// <summary>
	/// Starts at 0, the header row, until SetCurrentRow is called.
	/// </summary>
	private int mCurrentRow;

	public static OOFormArray GetForm(string text)
	{
		OOFormArray form = new OOFormArray();
		if (string.IsNullOrEmpty(text))
			return form;
		// A leading byte-order mark is dropped and CRLF turned into LF before splitting, so
		// Windows line ends leave no carriage return in a row's last cell.
		string[] lines = text.TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n');
		int count = lines.Length;
		// Only trailing empty lines are dropped; an empty line in the middle stays as a row with
		// one empty cell.
		while (count > 0 && lines[count - 1].Length == 0)
			count--;
		for (int i = 0; i < count; i++)
			form.mRows.Add(new List<string>(lines[i].Split('\t')));
		form.mRowCount = count;
		if (count > 0)
		{
			List<string> header = form.mRows[0];
			form.mColumnCount = header.Count;
			for (int c = 0; c < header.Count; c++)
			{
				// When two columns share a name, the first one wins.
				if (!form.mColumnDic.ContainsKey(header[c]))
					form.mColumnDic[header[c]] = c;
			}
		}
		form.RefreshRowDic();
		return form;
	}

	public static OOFormArray ReadFromFile(string path)
	{
		return GetForm(OOFormTools.ReadFileText(path));
	}

	public static OOFormArray ReadFromResources(string path)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
			return null;
		return GetForm(asset.text);
	}

	private void RefreshRowDic()
	{
		mRowDic.Clear();
		for (int r = 0; r < mRows.Count; r++)
		{
			string key = mRows[r][0];
			// Empty keys are not indexed and a repeated key keeps its first row; the header row is
			// indexed too, under its own first cell.
			if (key.Length > 0 && !mRowDic.ContainsKey(key))
				mRowDic[key] = r;
		}
	}

	public void SetCurrentRow(int row)
	{
		mCurrentRow = row;
	}

	public int GetColumn(string name)
	{
		int col;
		if (name != null && mColumnDic.TryGetValue(name, out col))
			return col;
		return -1;
	}

	public int GetRow(string key)
	{
		int row;
		if (key != null && mRowDic.TryGetValue(key, out row))
			return row;
		return -1;
	}

	/// <summary>
	/// k = (column) for the current row or (column, row); column is an index or a header name,
	/// row is an index or a key of column 0.
	/// </summary>
	private void Locate(object[] k, out int col, out int row)
	{
		col = -1;
		row = mCurrentRow;
		if (k == null || k.Length == 0)
			return;
		// A k[0] that is neither an int nor a known column name yields -1, which Cell turns into
		// an empty string.
		col = k[0] is int ? (int)k[0] : GetColumn(k[0] as string);
		if (k.Length > 1)
			row = k[1] is int ? (int)k[1] : GetRow(k[1] as string);
	}

	private string Cell(int col, int row)
	{
		if (row < 0 || row >= mRows.Count || col < 0 || col >= mRows[row].Count)
			return string.Empty;
		return mRows[row][col];
	}

	public string GetString(params object[] k)
	{
		int col, row;
		Locate(k, out col, out row);
		return Cell(col, row);
	}

	public int GetInt(params object[] k)
	{
		return ToInt(GetString(k));
	}

	public float GetFloat(params object[] k)
	{
		return ToFloat(GetString(k));
	}

	public bool GetBool(params object[] k)
	{
		return ToBool(GetString(k));
	}

	private static int ToInt(string s)
	{
		int n;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			return n;
		// Falls back to float parsing and truncates toward zero: "3.7" gives 3, "-2.5" gives -2,
		// and "" gives 0.
		return (int)ToFloat(s);
	}

	private static float ToFloat(string s)
	{
		float f;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return 0f;
	}

	private static bool ToBool(string s)
	{
		bool b;
		if (bool.TryParse(s, out b))
			return b;
		// bool.TryParse takes true or false in any case; otherwise a number decides, so "1" is
		// true and "0.5" truncates to 0 and is false.
		return ToInt(s) != 0;
	}

	/// <summary>
	/// A new T whose public fields take the cells of the same-named columns in that row.
	/// </summary>
	public T GetObject<T>(int row)
	{
		// T needs a parameterless constructor; fields with no same-named column, or of a type
		// other than int, float, string, bool or an enum, keep their defaults.
		object obj = Activator.CreateInstance(typeof(T));
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			int col = GetColumn(field.Name);
			if (col < 0)
				continue;
			string s = Cell(col, row);
			Type t = field.FieldType;
			if (t == typeof(int))
				field.SetValue(obj, ToInt(s));
			else if (t == typeof(float))
				field.SetValue(obj, ToFloat(s));
			else if (t == typeof(string))
				field.SetValue(obj, s);
			else if (t == typeof(bool))
				field.SetValue(obj, ToBool(s));
			else if (t.IsEnum)
			{
				object e;
				// Text that is neither a member name in any case nor an integer goes through
				// ToInt, so an empty cell gives the enum's 0 value and "3.7" gives 3.
				if (Enum.TryParse(t, s, true, out e))
					field.SetValue(obj, e);
				else
					field.SetValue(obj, Enum.ToObject(t, ToInt(s)));
			}
		}
		return (T)obj;
	}

	public void InsertRow(int index)
	{
		// Out-of-range indexes are clamped: -3 inserts at the top, and anything past the end
		// appends.
		index = Mathf.Clamp(index, 0, mRows.Count);
		List<string> row = new List<string>();
		for (int c = 0; c < Mathf.Max(mColumnCount, 1); c++)
			row.Add(string.Empty);
		mRows.Insert(index, row);
		mRowCount = mRows.Count;
		// Inserting shifts every later row, so the key index is rebuilt; column names are not
		// re-read.
		RefreshRowDic();
	}

	public void SetString(string value, params object[] k)
	{
		int col, row;
		Locate(k, out col, out row);
		if (row < 0 || row >= mRows.Count || col < 0)
			return;
		List<string> cells = mRows[row];
		// A short row is padded with empty cells up to the target column, which may lie past the
		// header's last column.
		while (cells.Count <= col)
			cells.Add(string.Empty);
		// mRowDic is not rebuilt here, so GetRow finds a new column-0 value only after the next
		// InsertRow.
		cells[col] = value ?? string.Empty;
	}

	public void SetInt(int value, params object[] k)
	{
		SetString(value.ToString(CultureInfo.InvariantCulture), k);
	}

	public void SetFloat(float value, params object[] k)
	{
		SetString(value.ToString(CultureInfo.InvariantCulture), k);
	}

	public void SetBool(bool value, params object[] k)
	{
		SetString(value.ToString(), k);
	}

	public override string ToString()
	{
		List<string> lines = new List<string>(mRows.Count);
		foreach (List<string> row in mRows)
			lines.Add(string.Join("\t", row));
		return string.Join("\n", lines);
	}
}
