/*
 * Each time the object is enabled, it either destroys it or just deactivates it after delay
 * seconds, depending on hideType. The deactivate path waits in a coroutine, so re-enabling the
 * object starts a fresh countdown.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyer : MonoBehaviour {

    public enum HideType
    {
        Destroy,
        JustHiden,
    }

    public HideType hideType = HideType.Destroy;
    public float delay = 1f;

	void OnEnable () {
        if (hideType == HideType.Destroy)
        {
            Destroy(gameObject, delay);
        }
        else if (hideType == HideType.JustHiden)
        {
            SetActive(gameObject, false, delay);
        }
	}

    void SetActive(GameObject obj, bool active, float delayTime)
    {
        StartCoroutine(HideObject(obj, active, delayTime));
    }

    IEnumerator HideObject(GameObject obj, bool active, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        obj.SetActive(active);
    }
}
