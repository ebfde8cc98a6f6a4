/*
 * Drives the progress bar on the Game_ProcessBar object. Other code reaches it through the lazily
 * found singleton and passes progress values to SetProcess.
 */
using UnityEngine;

public class GameProcessManager : MonoBehaviour {

    UIProgressBar processBar;

    // Static singleton property
    static GameProcessManager _instance = null;
    /// <summary>
    /// Found by object name on first access and cached after that.
    /// </summary>
    public static GameProcessManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Game_ProcessBar").GetComponent<GameProcessManager>();
            }
            return _instance;
        }
    }

	// Use this for initialization
	void Start () {
        this.processBar = base.GetComponent<UIProgressBar>();
        // The bar starts empty until SetProcess is called.
        this.processBar.value = 0;
	}

    public void SetProcess(float value)
    {
        this.processBar.value = value;
    }
}
