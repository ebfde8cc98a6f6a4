/*
 * Holds no state; its constructor, Start and Update are empty.
 */
using UnityEngine;

public class LifeObject
{
	public LifeObject()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
