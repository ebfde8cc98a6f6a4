/*
 * On Start, parses mText as a UniDragonFile and logs its header fields, the armature count, and
 * the first display's pX. The chained indexing needs at least one armature, skin, slot and
 * display, or it throws.
 */
using LitJson;
using UnityEngine;

public class UniDragonClass : MonoBehaviour 
{
	public TextAsset mText;
	
	// Use this for initialization
	void Start ()
	{
		UniDragonFile mFile = JsonMapper.ToObject<UniDragonFile>( mText.text );
		Debug.Log( mFile.name );
		Debug.Log( mFile.version );
		Debug.Log( mFile.frameRate );
		Debug.Log( mFile.armature.Count );
		
		Debug.Log(mFile.armature[0].skin[0].slot[0].display[0].transform.pX);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
