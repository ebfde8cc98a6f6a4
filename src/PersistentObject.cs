using UnityEngine;

public class PersistentObject : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // initialize Audio Player here
        OOAudioPlayer oa = OOAudioPlayer.Instance; // better here because all sub-audio players are destroyed as well
    }

    private void OnApplicationQuit()
    {
        Destroy(gameObject);
    }
}
