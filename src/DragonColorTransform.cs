/*
 * Eight per-channel colour values, each starting at 100. DragonFrame creates one for every frame.
 */
using UnityEngine;

public class DragonColorTransform
{
	public float rO = 100, gO = 100, bO = 100, aO = 100;
	public float rM = 100, gM = 100, bM = 100, aM = 100;
}
