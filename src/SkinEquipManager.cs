/*
 * Drives the player preview: it shows the selected skin's boat texture and HP, and plays an
 * EasyMotion2D avatar animation for the equipped weapon. Awake equips the saved skin. Start
 * instantiates the player prefab, sets its render queue, loads the Shift and Idle clips of every
 * weapon under one animation skin, and plays the equipped weapon's clips. SetAnimationClipTo later
 * swaps clips and the weapon avatar, skipping the Shift clip on the first call and repeated calls
 * for the current weapon.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class SkinEquipManager : MonoBehaviour 
{
    private const string Shift_Clip_Name = "Shift";
    private const string Idle_Clip_Name = "Idle";

    private const int RenderQueue = 3050;

    /// <summary>
    /// Every weapon animation is loaded from this one skin folder, whatever skin is equipped.
    /// </summary>
    private const int AnimSkinId = 301;

    #region static Instance

    //let the MonoBehaviour can be singleton.
    
    private static SkinEquipManager _instance = null;
    
    public static SkinEquipManager Instance
    {
        get 
        {
            if(_instance == null)
            {
                GameObject equipperObj = GameObject.Find("Player_Equipper");
                if (equipperObj != null) {
                    _instance = equipperObj.GetComponent<SkinEquipManager>();
                }
            }
            return _instance;
        }
    }

    #endregion

    public UITexture ship_sharp;
    public UILabel HP_Value;

    int level;
    
    private int curSkin = -1;
    

    private GameObject playerAnimObj;
    private SpriteAnimation spriteAnim;
    private SpriteAnimationControl animControl;
    private RenderQueueSetting render_q;

    private bool isFirstTime = true;
    /// <summary>
    /// Starts at 0, so a first SetAnimationClipTo(0) returns early and plays nothing.
    /// </summary>
    private int curWeaponId = 0;

    void Awake()
    {
        // Runs in Awake, before Start builds the animation object; Equip touches only the label
        // and the boat texture, so it does not need that object.
        Equip(Saver.Instance.GetSelectedSkinID());
    }

    public void Equip(int skinID)
    {
        curSkin = skinID;
        // The level read from the save selects which table entry, and so which HP value, is shown.
        level = Saver.Instance.GetSkinSave(skinID).Level;
        RefreshSkinInfos(StoreTableManager.GetSkinInfo(skinID, level));

        // to init skin texture in the top-left corner.
        var tex = Resources.Load<Texture>("Boat/Boat_" + skinID);
        if (tex != null) {
            ship_sharp.mainTexture = tex;
        } else {
            Debug.LogWarning("Can not load the Boat texture with id = " + skinID);
        }
    }

    public void RefreshSkinInfos(StoreSkin skinInfo)
    {
        // Infos for any skin other than the equipped one are ignored, so outside callers can push
        // updates without checking which skin is shown.
        if (curSkin != skinInfo.ID) return;

        //refresh HP
        if (HP_Value != null) {
            HP_Value.text = string.Empty + skinInfo.HP;
        }
    }

    private GameObject LoadAnimPrefab()
    {
        return Resources.Load<GameObject>("GUI/Prefabs/EasyMotion_Objects/EM_Player");
    }

    // Use this for initialization
    void Start () 
    {
        // The animation object has to exist before clips can be registered and before the equipped
        // weapon's clip can play.
        CreatePlayerAnim();

        if (spriteAnim == null) {
            Debug.LogError("Can not find the SpriteAnimation component, check it!");
            return;
        }

        LoadAnimations();

        // Clips for every weapon in GlobalVar.WeaponIdList must already be loaded here, since the
        // equipped weapon's clips are looked up by name.
        SetAnimationClipTo(GlobalVar.GetEquipedWeaponID());
	}
    
    void CreatePlayerAnim()
    {
        playerAnimObj = Instantiate(LoadAnimPrefab()) as GameObject;
        playerAnimObj.name = "EM_Player";
        playerAnimObj.transform.parent = transform;
        playerAnimObj.transform.localScale = Vector3.one;
        playerAnimObj.transform.localPosition = 
            new Vector3(-20, -150, 0);

        spriteAnim = playerAnimObj.GetComponent<SpriteAnimation>();
        animControl = playerAnimObj.GetComponent<SpriteAnimationControl>();

        var renderTran = playerAnimObj.transform.FindChild("New Game Object");
        if (renderTran != null) {
            render_q = renderTran.GetComponent<RenderQueueSetting>();
            if (render_q == null) {
                render_q = renderTran.gameObject.AddComponent<RenderQueueSetting>();
            }
            render_q.RenderQueue = RenderQueue;
        } else {
            Debug.Log("Can not find easy motion anim's MeshRender.");
        }
    }

    void LoadAnimations()
    {
        List<int> weaponIds = GlobalVar.WeaponIdList;
        foreach (var weaponId in weaponIds) {
            // Loads a path such as "AnimationGroup/Player/301/5" for weapon 5; if the asset is
            // missing, the cast yields null and the loop over its animations throws.
            var group = Resources.Load("AnimationGroup/Player/" + AnimSkinId + "/" + weaponId) as AnimationGroup;
            foreach (var animation in group.mAnimationGroup) {
                if (animation.mAnimationName == Shift_Clip_Name) {
                    spriteAnim.AddClip(animation.mAnimationClip, getClipName(Shift_Clip_Name, weaponId));
                } else if (animation.mAnimationName == Idle_Clip_Name) {
                    spriteAnim.AddClip(animation.mAnimationClip, getClipName(Idle_Clip_Name, weaponId));
                }
            }
        }
    }
	
	string getClipName(string animName, int weaponID)
    {
        return getClipName(AnimSkinId, animName, weaponID);
	}

	string getClipName(int skinID, string animName, int weaponID)
	{
		// With skin 301, animName "Idle" and weapon 5, this returns "301_Idle_5", the key used
		// both to register and to play clips.
		return skinID + "_" + animName + "_" + weaponID;		
	}

    /// <summary>
    /// Changes the weapon sprite.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void ChangeWeaponSprite(int id)
    {
        var avatar = Resources.Load<AvatarGroup>("AnimationGroup/Avatar/Weapon_" + id.ToString());
        DefensePirateTool.ChangeAvatar(playerAnimObj, avatar);
    }

    public void SetAnimationClipTo(int weaponId)
    {
        if (spriteAnim == null) {
            return;
        }
        // Repeated calls for the weapon already shown return before the animation is stopped, so
        // it does not restart.
        if (curWeaponId == weaponId) {
            // has changed animation, return;
            return;
        }

        spriteAnim.StopAll();

        // avoid the first shift.
        if (!isFirstTime) {
            animControl.Play(getClipName(Shift_Clip_Name, weaponId));
        }
        animControl.PlayQueue(getClipName(Idle_Clip_Name, weaponId));
        isFirstTime = false;

        ChangeWeaponSprite(weaponId);

        // finished change animation
        curWeaponId = weaponId;
    }
}
