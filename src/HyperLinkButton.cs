using UnityEngine;

public class HyperLinkButton : MonoBehaviour {
	
	// link to our official site.
	private const string LinkUrl = "http://games.example/popjewel/moregame.php";
	
	void Start () 
	{
	}
	
	void OnClick () 
	{
		Application.OpenURL(LinkUrl);
	}
}
