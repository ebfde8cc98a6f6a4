using UnityEngine;

/// <summary>
/// Holds the render queue the dialogs give to their effect objects.
/// </summary>
public class RenderQueueSetting : MonoBehaviour
{
	public int RenderQueue = 3000;
}
