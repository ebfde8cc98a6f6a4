/*
 * Runs the in-game weapon slot bar. Awake turns each child into a slot keyed by a position parsed
 * from its name. AddWeapon stages position-to-weapon entries, and DetermineAllItems turns them
 * into ammo records filled from the store table and sets the icons. ShowWeapon then reveals used
 * slots, and the first one revealed is equipped. Taps on tagged slots in Update switch weapons
 * through GlobalVar and GameMainManager. The ammo methods find a weapon's slot by id and keep each
 * CurrentAmount and its label in step. Awake must run before AddWeapon, and DetermineAllItems
 * before the show calls.
 */
using UnityEngine;
using System.Collections.Generic;

//用来显示玩家选择的武器的图标、弹药剩余量等信息
public class GameUIWeaponManager : MonoBehaviour 
{
		//为了获取四个武器icon的摄像机引用
		private Camera mCamera;
	
		//武器pos的tag
		private const string WeaponPosTag = "WeaponPos";
		//武器是否已被装备的外层Transform
		private class WeaponIconInfo
		{
				/// <summary>
				/// ID is filled in by DetermineAllItems and read when equipping from ShowWeapon.
				/// </summary>
				public int ID;
				public Transform Pos_Tran;
				public UIWidget WeaponWidget;
				public UISprite WeaponIcon;
				public UILabel BulletAmount;
				public UISprite SelectedBG;
		}
		/// <summary>
		/// Keyed by slot position from GlobalVar.GetWeaponPosFrom on each child's name. It is
		/// filled once in Awake.
		/// </summary>
		private Dictionary<int,WeaponIconInfo> IconInfoDic = new Dictionary<int, WeaponIconInfo>();
		//限量武器的信息类
		private class WeaponLimitInfo
		{
				public int ID;
				public int TotalAmount;
				public int CurrentAmount;
		}
		/// <summary>
		/// A slot counts as in use only while its position is a key here, and FindWeaponPos
		/// searches this table by weapon id.
		/// </summary>
		private Dictionary<int,WeaponLimitInfo> WeaponLimitInfoDic = new Dictionary<int, WeaponLimitInfo>();
	
	
		/// <summary>
		/// Staging table between AddWeapon and DetermineAllItems. It is emptied every time
		/// DetermineAllItems processes entries.
		/// </summary>
		private Dictionary<int,AddedItemInfo> AddedItemsDic = new Dictionary<int, AddedItemInfo>();
		/// <summary>
		/// Scale applied to the highlighted slot in SetEquipped; all others go back to unit scale.
		/// </summary>
		private const float ScaleFactor = 1.2f;
	
		//记录玩家当前选择了哪个武器
		private int weaponPos;
		/// <summary>
		/// Written by Update on each valid tap, holding the tapped slot and its weapon.
		/// </summary>
		private int weaponID;

		//武器已被装备标记
		private bool hasEquippedAWeapon;
		//单例
		private static GameUIWeaponManager _instance = null;
		public static GameUIWeaponManager Instance
		{
				get{return _instance;}
		}
	
		void Awake()
		{
				_instance = this;
				
				// Update hit-tests taps with this camera, so an object named "Camera_Main" with a
				// camera has to exist when Awake runs.
				mCamera = GameObject.Find("Camera_Main").camera;
			
				FindIconComponents();
		}
	
		void FindIconComponents()
		{
				// Every child is treated as a slot and must have weapon_icon, bullet_amount and
				// selected_bg children. Two children that parse to the same position make
				// Dictionary.Add throw.
				for (int i=0; i<transform.childCount; i++) 
				{
						//遍历IconBG_Pos 的子节点
						Transform child = transform.GetChild(i);
						WeaponIconInfo info = new WeaponIconInfo();
						info.Pos_Tran = child;
						info.WeaponWidget = child.GetComponent<UIWidget>();
						info.WeaponIcon = child.FindChild("weapon_icon").GetComponent<UISprite>();
						info.BulletAmount = child.FindChild("bullet_amount").GetComponent<UILabel>();
						info.SelectedBG = child.FindChild("selected_bg").GetComponent<UISprite>();
					
						//隐藏起来
						info.WeaponWidget.alpha = 0;
						// Slots start invisible until ShowWeapon or SetEquipped change their
						// alpha.
						info.SelectedBG.alpha = 0;
					
						//如果是icon，则把他们添加到icon列表中
						int pos = GlobalVar.GetWeaponPosFrom(child.name);
						IconInfoDic.Add(pos, info);
				}
		}
	
	
		//这个方法添加武器时也回重置子弹数量
		public void AddWeapon(int pos,int id, int level, bool isOver = true)
		{
				//存储物品信息
				AddedItemInfo addedInfo = new AddedItemInfo();
				addedInfo.ID = id; addedInfo.Level = level;
				//更新物品信息表
				if(AddedItemsDic.ContainsKey(pos))
				{
						AddedItemsDic[pos] = addedInfo;
				}
				else
				{
						AddedItemsDic.Add(pos,addedInfo);
				}

				// Passing false lets a caller stage several weapons and run DetermineAllItems
				// once, as InitIconsWithRealSelect does.
				if(isOver)
				{
						//更新每个icon的信息
						DetermineAllItems();
				}
		}

        public void InitIconsWithRealSelect()
        {
				//获取保存的选取记录
            Dictionary<int, int> realSelectedDic = Saver.Instance.GetRealSelectedWeaponDic();
            // With no saved selection, nothing is staged, but the icons are still refreshed and
            // shown.
            if (realSelectedDic != null && realSelectedDic.Count > 0) 
            {
                foreach (KeyValuePair<int, int> kv in realSelectedDic) 
                {
                    int pos = kv.Key;
                    int id = kv.Value;
                    // The level comes from the weapon's save, which has to exist for every saved
                    // id.
                    int level = Saver.Instance.GetWeaponSave(id).Level;
                    AddWeapon(pos, id, level, false);
                }
            }
			
			//初始化图标
			DetermineAllItems();
			ShowAllWeapons();
        }
	
		//在物品信息表确定之后，确定武器的图标信息
		public void DetermineAllItems()
		{
				//刷新子弹信息
				if(AddedItemsDic.Count>0)
				{	
						foreach (KeyValuePair<int,AddedItemInfo> itemKv in AddedItemsDic) 
						{	//读取装载图标
								int id = itemKv.Value.ID;
								int lv = itemKv.Value.Level;
							
								//更新限量信息
								WeaponLimitInfo info = MakeLimitInfo(id, lv);
								
								int tempPos = itemKv.Key;
								if(!WeaponLimitInfoDic.ContainsKey(tempPos))
								{
										WeaponLimitInfoDic.Add(tempPos, info);
								}
								else
								{
										WeaponLimitInfoDic[tempPos] = info;
								}
								
								//更新图标信息
								IconInfoDic[tempPos].ID = id;
								// The sprite name is built from the id, so id 7 uses
								// "icon_weapon_7".
								IconInfoDic[tempPos].WeaponIcon.spriteName = "icon_weapon_" + id;
							
								//更新子弹信息
								RefreshBulletInfo(id);
						}
				
						//清理物品缓存表
						AddedItemsDic.Clear();
				}
				
				//将没有装备的武器的图标隐藏起来
				foreach(int pos in IconInfoDic.Keys)
				{
						// Once entries have been processed, the staging table is already empty
						// here, so every slot is deactivated and ShowWeapon is what activates the
						// used ones again.
						if(!AddedItemsDic.ContainsKey(pos))
						{
								IconInfoDic[pos].WeaponWidget.alpha = 0.01f;
								IconInfoDic[pos].WeaponWidget.gameObject.SetActive(false);
						}
				}
				
		}
	
		WeaponLimitInfo MakeLimitInfo(int id, int level)
		{
				WeaponLimitInfo info = new WeaponLimitInfo();
				info.ID = id;
				StoreWeapon storeInfo = StoreTableManager.GetWeaponInfo(id, level);
				info.TotalAmount = storeInfo.BulletAmount_PerGroup;
				info.CurrentAmount = info.TotalAmount;
				return info;
		}

	
		bool WeaponIsInUse(int pos)
		{
				// True only when the position is a key in the ammo table. A -1 from FindWeaponPos
				// is never a key, so it gives false.
				return WeaponIsNotNull() 
						&& WeaponLimitInfoDic.ContainsKey(pos);
		}
	
		bool WeaponIsNotNull()
		{
				return WeaponLimitInfoDic != null
						&& WeaponLimitInfoDic.Count > 0;
		}
	
		public void ShowWeapon(int pos)
		{
				if(WeaponLimitInfoDic.ContainsKey(pos))
				{
						IconInfoDic[pos].WeaponWidget.gameObject.SetActive(true);
						IconInfoDic[pos].WeaponWidget.alpha = 1f;
					
						// When ShowAllWeapons is used, the slot it enumerates first becomes the
						// default weapon.
						if(!hasEquippedAWeapon)
						{
								//第一次默认装备面板上的第一个武器
								GlobalVar.EquipWeapon(IconInfoDic[pos].ID);
								GameMainManager.Instance.OnChangeWeapon(IconInfoDic[pos].ID);
							
								SetEquipped(pos);
								hasEquippedAWeapon = true;
						}
				}
		}
		
		public void ShowAllWeapons()
		{
				if(WeaponLimitInfoDic.Count > 0)
				{
						foreach(int pos in WeaponLimitInfoDic.Keys)
						{
								ShowWeapon(pos);
						}
				}
		}
	
		public void HideWeapon(int pos)
		{
				if(WeaponLimitInfoDic.ContainsKey(pos))
				{
						// Hiding only fades the widget and keeps it active, unlike the
						// deactivation in DetermineAllItems.
						IconInfoDic[pos].WeaponWidget.alpha = 0f;
				}
		}
		
		public void HideAllWeapons()
		{
				if(WeaponLimitInfoDic.Count > 0)
				{
						foreach(int pos in WeaponLimitInfoDic.Keys)
						{
								HideWeapon(pos);
						}
				}
		}
	
		void Update()
		{
				if(Input.GetMouseButtonDown(0))
				{
						GameObject hitObj = AutoScale.GetTouchObject(mCamera);
						// Only objects tagged "WeaponPos" count. Taps elsewhere, or on slots
						// without an ammo record, are ignored.
						if(hitObj != null && hitObj.CompareTag(WeaponPosTag))
						{
								weaponPos = GlobalVar.GetWeaponPosFrom(hitObj.name);
							
								if(!WeaponIsInUse(weaponPos))
								{
										return;
								}
							
								weaponID = WeaponLimitInfoDic[weaponPos].ID;
							
								// An id of zero or less is treated as an empty slot.
								if(weaponID <= 0)
								{
										Debug.Log("You did not equip any weapon in this pos.");
										return;
								}
								// Tapping the slot of the weapon already equipped changes nothing.
								if(weaponID == GlobalVar.GetEquipedWeaponID())
								{
										//如果已经装备了这个武器，则不变武器！
										Debug.Log("You have equipped this weapon yet.");
								}
								else
								{
										bool canChange = GameMainManager.Instance.mPlayerLogic.CanChangeWeapon();
										bool hasEnoughBullets = true;

										// A switch needs PlayerLogic's consent. After it,
										// GlobalVar, GameMainManager and the slot highlight are
										// all updated together.
										if(canChange && hasEnoughBullets)
										{
												GlobalVar.EquipWeapon(weaponID);
												GameMainManager.Instance.OnChangeWeapon(weaponID);
										
												SetEquipped(weaponPos);												
										}
										else
										{
												Debug.Log("You can't change weapon now!");
										}
								}
						}
				}
				
		}

		/// <summary>
		/// Exactly one slot is highlighted and scaled to 1.2. A position with no slot, such as -1,
		/// resets every slot.
		/// </summary>
		public void SetEquipped(int pos)
		{
				foreach(KeyValuePair<int,WeaponIconInfo> kv in IconInfoDic)
				{
						//显示被选中的武器
						if(kv.Key == pos)
						{
								kv.Value.SelectedBG.alpha = 1f;
								kv.Value.Pos_Tran.localScale = new Vector3(ScaleFactor,ScaleFactor,1);
						}
						else
						{
								kv.Value.SelectedBG.alpha = 0f;
								kv.Value.Pos_Tran.localScale = Vector3.one;
						}
				}
		}
		
		void RefreshBulletInfo(int weaponID)
		{
				int pos = FindWeaponPos(weaponID);
				
				if(IconInfoDic.ContainsKey(pos))
				{
						if(WeaponIsInUse(pos))
						{
								UILabel l = IconInfoDic[pos].BulletAmount;
								l.text = "" + WeaponLimitInfoDic[pos].CurrentAmount;
						}
				}
		}
	
		/// <summary>
		/// Returns 0 for a weapon that is not in any slot.
		/// </summary>
		public int GetBulletAmount(int weaponID)
		{
				int pos = FindWeaponPos(weaponID);
				if(WeaponIsInUse(pos))
				{
						return WeaponLimitInfoDic[pos].CurrentAmount;
				}
			
				return 0;
		}
	
		/// <summary>
		/// Returns the icon's world position, or Vector3.zero when the weapon has no slot.
		/// </summary>
		public Vector3 GetWeaponIconPos(int weaponID)
		{
				int pos = FindWeaponPos(weaponID);
				
				if(IconInfoDic.ContainsKey(pos))
				{
						return IconInfoDic[pos].WeaponIcon.transform.position;
				}
				
				return Vector3.zero;
		}

		public void AddBullet(int weaponID, int amount)
		{
				// Negative amounts are rejected. A weapon already at or above its total is left
				// unchanged.
				if(amount < 0)
				{
						Debug.LogWarning("'amount' should not be " + amount);
						return;
				}
			
				int pos = FindWeaponPos(weaponID);
				
				if(IconInfoDic.ContainsKey(pos))
				{
						if(WeaponIsInUse(pos))
						{
								int curBullet = WeaponLimitInfoDic[pos].CurrentAmount;
								int totalBullet = WeaponLimitInfoDic[pos].TotalAmount;
								
								if(curBullet < totalBullet)
								{
										// The sum is capped at the total. For example, 25 current
										// plus 10 added against a total of 30 stores 30.
										curBullet += amount;
										
										//限制子弹数量
										curBullet = Mathf.Min(curBullet, totalBullet);
										
										//更新每个icon的信息
										WeaponLimitInfoDic[pos].CurrentAmount = curBullet;
									
										UILabel l = IconInfoDic[pos].BulletAmount;
										l.text = "" + curBullet;
								}
						}
				}
		}
	
		public void ReduceBullet(int weaponID, int amount = 1)
		{
				// The amount must be positive.
				if(amount <= 0)
				{
						Debug.LogError("Reduced Bullet 'amount' should not be <= 0.");
						return;
				}
				
				int pos = FindWeaponPos(weaponID);
				
				if(IconInfoDic.ContainsKey(pos))
				{
						if(WeaponIsInUse(pos))
						{
								int curBullet = WeaponLimitInfoDic[pos].CurrentAmount;
								
								// A reduction that would go below zero is skipped entirely. For
								// example, 2 current minus 3 leaves 2, while 3 minus 3 gives 0 and
								// switches to the default weapon.
								if(curBullet - amount >= 0)
								{
										curBullet -= amount;
										
										//更新每个icon的信息
										WeaponLimitInfoDic[pos].CurrentAmount = curBullet;
									
										UILabel l = IconInfoDic[pos].BulletAmount;
										l.text = "" + curBullet;
										
										if(curBullet <= 0)
										{
												EquipInitWeapon();
										}
								}
						}
				}
		}
		
		/// <summary>
		/// Equips GlobalVar.PersistentWeaponID. If that weapon has no slot, FindWeaponPos gives -1
		/// and SetEquipped clears every highlight.
		/// </summary>
		public void EquipInitWeapon()
		{
				//字段消耗到0后，装备默认武器
				GlobalVar.EquipWeapon(GlobalVar.PersistentWeaponID);
				GameMainManager.Instance.OnChangeWeapon(GlobalVar.PersistentWeaponID);

				SetEquipped(FindWeaponPos(GlobalVar.PersistentWeaponID));
		}
		
		/// <summary>
		/// Only current counts are zeroed. Totals stay, so AddBullet can still refill up to them.
		/// </summary>
		public void ClearWeaponBullet()
		{
				if(WeaponIsNotNull())
				{
						foreach(int pos in WeaponLimitInfoDic.Keys)
						{
								WeaponLimitInfoDic[pos].CurrentAmount = 0;
								IconInfoDic[pos].BulletAmount.text = "0";
						}
				}
		}

        /// <summary>
        /// Copies each slot's current count into that weapon's save, skipping ids without a save,
        /// then saves once. Nothing is written when no slot is in use.
        /// </summary>
        public void SaveTempWeaponSave()
        {
            if(WeaponIsNotNull())
            {
                foreach (WeaponLimitInfo info in WeaponLimitInfoDic.Values) 
                {
						//获取并修改武器保存的bulletAmount
						SWeapon tempSw = Saver.Instance.GetWeaponSave(info.ID);
						if(tempSw != null)
						{
								tempSw.BulletAmount = info.CurrentAmount;
								Saver.Instance.SetWeaponSave(tempSw.ID, tempSw);
						}

                }
				
				Saver.Instance.Save();
            }
        }
	
		/// <summary>
		/// Weapons without a slot report as full.
		/// </summary>
		public bool IsBulletFull(int weaponID)
		{
				int pos = FindWeaponPos(weaponID);
				if(WeaponIsInUse(pos))
				{
						return(WeaponLimitInfoDic[pos].CurrentAmount >= WeaponLimitInfoDic[pos].TotalAmount);
				}
				return true;
		}
	
		/// <summary>
		/// The amount is not capped at TotalAmount. An unknown weapon only logs an error.
		/// </summary>
		public void SetWeaponBullet (int weaponId, int amount)
		{
				int pos = FindWeaponPos(weaponId);
				if(IconInfoDic.ContainsKey(pos))
				{
						if(WeaponIsInUse(pos))
						{
								WeaponLimitInfoDic[pos].CurrentAmount = amount;
						}
						IconInfoDic[pos].BulletAmount.text = "" + amount;
				}
				else
				{
						Debug.LogError("Icons can not find the target weapon with id = " + weaponId);
				}
				
		}
	
		/// <summary>
		/// Linear search that returns the first slot holding the id, or -1 when none does.
		/// </summary>
		int FindWeaponPos(int weaponID)
		{
				if(WeaponLimitInfoDic.Count > 0)
				{
						foreach(KeyValuePair<int,WeaponLimitInfo> kv in WeaponLimitInfoDic)
						{
								if(kv.Value.ID == weaponID)
								{
										return kv.Key;
								}
						}
				}
				return -1;
		}

}
