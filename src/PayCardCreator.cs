/*
 * Fills three grids with store cards for gold, oil and jewel, levels 1 to 5 each, the first time
 * the object is enabled. Every card is instantiated from one shared prefab. It is named with its
 * level so GoodsItem can parse it, then initialised and placed at the next horizontal slot of its
 * grid. Each grid has its own card counter, which the Append methods also advance.
 */
using UnityEngine;

public class PayCardCreator : MonoBehaviour {
	
	//private varible
	private int GoldMax = 5, GoldMin = 1;
	private int OilMax = 5, OilMin = 1;
	private int JewelMax = 5, JewelMin = 1;
	
	private bool hasCreated_GoldCard = false;
	private bool hasCreated_OilCard = false;
	private bool hasCreated_JewelCard = false;
	
	/// <summary>
	/// Left false, so cards are created from the highest level down, 5 to 1.
	/// </summary>
	private bool CreateByRaiseSort = false;
	
	public Transform grid_gold;
	private int GoldCardCount = 0;
	
	public Transform grid_oil;
	private int OilCardCount = 0;
	
	public Transform grid_jewel;
	private int JewelCardCount = 0;
	
	// Use this for initialization
	void OnEnable() {
		// The flags make creation one-time, so disabling and re-enabling the object does not
		// duplicate cards.
		if (!hasCreated_GoldCard) {
			CreateGoldCards(CreateByRaiseSort);
			hasCreated_GoldCard = true;
		}
		
		if (!hasCreated_OilCard) {
			CreateOilCards(CreateByRaiseSort);
			hasCreated_OilCard = true;
		}
		
		if (!hasCreated_JewelCard) {
			CreateJewelCards(CreateByRaiseSort);
			hasCreated_JewelCard = true;
		}
	}

	/*----------------Load Original Prefabs-------*/
	private GameObject LoadCardPrefab()
	{
		// The prefab is loaded from Resources on each call, once per card created.
		return Resources.Load<GameObject>("GUI/Prefabs/Shared/Goods_Item_");
	}

	/*----------------Gold Card Method-----------*/
	private void CreateGoldCards(bool createByRaiseSort = true) {
		
		if (createByRaiseSort) {
			
			for (int i = GoldMin; i <= GoldMax; i++) {
				NewWealthCard(WealthType.Gold, i, this.grid_gold, ref this.GoldCardCount);
			}
			
		} else {
			
			// With GoldMax 5 and GoldMin 1 this creates levels 5, 4, 3, 2, 1 at slots 0 to 4.
			for (int i = GoldMax; i >= GoldMin; i--) {
				NewWealthCard(WealthType.Gold, i, this.grid_gold, ref this.GoldCardCount);
			}		
		}		
	}
	
	/// <summary>
	/// Adds one more card after the existing ones at the next slot. The level is not checked
	/// against cards already in the grid.
	/// </summary>
	public void AppendGoldCard(int level) {
		NewWealthCard(WealthType.Gold, level, this.grid_gold, ref this.GoldCardCount);
	}

	/*----------------Oil Card Method------------*/
	private void CreateOilCards(bool createByRaiseSort = true) {
		
		if (createByRaiseSort) {
			
			for (int i = OilMin; i <= OilMax; i++) {
				NewWealthCard(WealthType.Oil, i, this.grid_oil, ref this.OilCardCount);
			}
			
		} else {
			
			for (int i = OilMax; i >= OilMin; i--) {
				NewWealthCard(WealthType.Oil, i, this.grid_oil, ref this.OilCardCount);
			}		
		}
	}
	
	public void AppendOilCard(int level) {
		NewWealthCard(WealthType.Oil, level, this.grid_oil, ref this.OilCardCount);
	}
	
	/*----------------Jewel Card Method------------*/
	private void CreateJewelCards(bool createByRaiseSort = true) {
		
		if (createByRaiseSort) {
			
			for (int i = JewelMin; i <= JewelMax; i++) {
				NewWealthCard(WealthType.Jewel, i, this.grid_jewel, ref this.JewelCardCount);
			}
			
		} else {
			
			for (int i = JewelMax; i >= JewelMin; i--) {
				NewWealthCard(WealthType.Jewel, i, this.grid_jewel, ref this.JewelCardCount);
			}		
		}
	}

	public void AppendJewelCard(int level) {
		NewWealthCard(WealthType.Jewel, level, this.grid_jewel, ref this.JewelCardCount);
	}
	
	/// <summary>
	/// The name must be set before InitCardInfos because GoodsItem parses the level from it, and
	/// goodsType must be set before the exchange lookup. The x position is cellWidth times the
	/// current count, for example cellWidth 200 with two existing cards gives x = 400. cardCount is
	/// passed by ref so the caller's per-grid counter advances.
	/// </summary>
	private void NewWealthCard(WealthType goodsType, int exchangeLevel, Transform uigrid, ref int cardCount)
	{
		GameObject new_card = Instantiate(LoadCardPrefab()) as GameObject;
		new_card.name = "Goods_Item_" + exchangeLevel.ToString();
		
		GoodsItem card = new_card.GetComponent<GoodsItem>();
		card.goodsType = goodsType;
		card.InitCardInfos();
		
		new_card.transform.parent = uigrid;
		float width = uigrid.GetComponent<UIGrid>().cellWidth;
		new_card.transform.localPosition = new Vector3(width * cardCount, 0, 0);
		// Scale is reset to one after reparenting to the grid.
		new_card.transform.localScale = Vector3.one;
		
		cardCount++;
	}
	
	private void AppendWealthCard(WealthType goodsType, int level, Transform grid, ref int count)
	{
		NewWealthCard(goodsType, level, grid, ref count);
	}
}
