/*
 * Parallel lists of ID, level and probability for one reward group. AddItem appends to all three,
 * so one index picked by probability reads a matching ID and level.
 */
using System.Collections.Generic;

public class LaBaGroup
{
	public List<int> mIDList = new List<int>();

	public List<int> mLevelList = new List<int>();

	public List<float> mProbability = new List<float>();

	public LaBaGroup()
	{
	}

	public void AddItem(int id, int level, float probability)
	{
		this.mIDList.Add(id);
		this.mLevelList.Add(level);
		this.mProbability.Add(probability);
	}
}
