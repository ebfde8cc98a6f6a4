/*
 * Shows the ammo of the equipped weapon in one of three layouts. type_1 is a row of bullet
 * sprites, type_2 is sprites plus a "current/total" label, and type_3 is a progress bar plus a
 * label. Awake collects all child components once. SetBullet then reads the weapon's
 * Bullet_UI_Type from the store table, activates only the matching layout and routes the counts to
 * its setter. The sprite layouts share SetBulletAmount, which turns on the first N sprites and
 * turns off the rest.
 */
using UnityEngine;

public class GameUIBulletManager : MonoBehaviour {

    GameObject type_1;
    GameObject type_2;
    GameObject type_3;
    UISprite[] type1_bullets;
    UISprite[] type2_bullets;
    UILabel type2_group_amount;
    UIProgressBar type3_bullets_bar;
    UILabel type3_group_amount;

    #region Init / Find objs
    
    // Static singleton property
    static GameUIBulletManager _instance = null;
    /// <summary>
    /// Found by object name on first access and cached after that.
    /// </summary>
    public static GameUIBulletManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Bullet_Group").GetComponent<GameUIBulletManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        FindComponents();
        // Sets the starting visibility for the current weapon, with zero bullets shown.
        SetBullet(0, 0);
    }

    void FindComponents()
    { 
        // type 1
        type_1 = transform.FindChild("type_1").gameObject;
        FindBulletGroupOfType_1();

        // type 2
        type_2 = transform.FindChild("type_2").gameObject;
        type2_group_amount = type_2.transform.FindChild("group_amount").GetComponent<UILabel>();
        this.FindBulletGroupOfType_2();

        type_3 = transform.FindChild("type_3").gameObject;
        type3_group_amount = type_3.transform.FindChild("group_amount").GetComponent<UILabel>();
        type3_bullets_bar = type_3.transform.FindChild("progress_bar").GetComponent<UIProgressBar>();
    }

    /// <summary>
    /// The array size comes from childCount, so every child must be named bullet_1 to bullet_n, or
    /// FindChild returns null.
    /// </summary>
    void FindBulletGroupOfType_1()
    {
        int count = type_1.transform.childCount;
        this.type1_bullets = new UISprite[count];
        for (int i = 0; i < type1_bullets.Length; i++)
        {
            type1_bullets[i] = type_1.transform.FindChild("bullet_" + (i + 1)).GetComponent<UISprite>();
        }
    }

    void FindBulletGroupOfType_2()
    {
        // One fewer than childCount, because type_2 also holds the group_amount label found in
        // FindComponents.
        int count = this.type_2.transform.childCount - 1;
        this.type2_bullets = new UISprite[count];
        for (int i = 0; i < type2_bullets.Length; i++)
        {
            type2_bullets[i] = type_2.transform.FindChild("bullet_" + (i+1)).GetComponent<UISprite>();
        }
    }

    #endregion

    #region Load & Sava logic

    /// <summary>
    /// An ID of 0 or below leaves bulletType at 0, so all three layouts are hidden. A weapon whose
    /// type is below 1, or any other unmatched type, also ends with everything hidden.
    /// </summary>
    public void SetBullet(int current, int total)
    {
        int id = GlobalVar.GetEquipedWeaponID();
        int bulletType = 0;
        if (id > 0)
        {
            bulletType = this.GetWeapon(id).Bullet_UI_Type;
            if (bulletType < 1)
            {
                Debug.LogError("The bullet ui type of the weapon with id " + id + " is error!!!");
            }
        }

        type_1.SetActive(bulletType == 1);
        type_2.SetActive(bulletType == 2);
        type_3.SetActive(bulletType == 3);
        if (bulletType == 1)
        {
            SetBulletType1(current, total);
        }
        else if (bulletType == 2)
        {
            SetBulletType2(current, total);
        }
        else if (bulletType == 3)
        {
            SetBulletType3(current, total);
        }
    }

    /// <summary>
    /// total is not used here. current is capped to the sprite count, so 8 bullets with 6 sprites
    /// shows 6.
    /// </summary>
    void SetBulletType1(int current, int total)
    {
        SetBulletAmount(this.type1_bullets, Mathf.Min(type1_bullets.Length, current));
    }

    void SetBulletType2(int current, int total)
    {
        type2_group_amount.text = current + "/" + total;

        // The clip is scaled to the sprite count and rounded up. For example, 10 sprites with 7 of
        // 30 gives 2.33, which becomes 3 sprites. A total of 0 divides by 1 instead.
        int clipAmount = Mathf.CeilToInt(1.0f * type2_bullets.Length * current / Mathf.Max(1, total));
        SetBulletAmount(this.type2_bullets, Mathf.Min(type2_bullets.Length, clipAmount));
    }

    void SetBulletType3(int current, int total)
    {
        type3_group_amount.text = current + "/" + total;
        // For example, 15 of 30 gives 0.5. The divisor is at least 1.
        type3_bullets_bar.value = current * 1.0f / Mathf.Max(1, total);
    }

    /// <summary>
    /// A negative amount or one above the array length only logs an error and leaves the sprites as
    /// they were.
    /// </summary>
    void SetBulletAmount(UISprite[] sprites, int amount)
    {
        if (amount < 0)
        {
            Debug.LogError("The bullet amount must be >= 0");
            return;
        }

        if (amount > sprites.Length)
        {
            Debug.LogError("The bullet amount is out of range!!!");
            return;
        }


        for (int i = 0; i < sprites.Length; i++)
        {
            if (i < amount)
            {
                sprites[i].enabled = true;
            }
            else
            {
                sprites[i].enabled = false;
            }

        }
    }

    #endregion

    StoreWeapon GetWeapon(int id, int level = 1)
    {
        return StoreTableManager.GetWeaponInfo(id, level);
    }
}
