/*
 * Base behaviour for a stage entry. InitStageInfo fixes the stage number, CheckToStart checks
 * unlock state against Saver and the entry cost against Wealth, and it either starts the stage or
 * hands the cost result to PaymentDialogManager. Starting spends the cost, stores the stage number
 * in GlobalVar.CurStageNum and asks SceneLoader for "GameMain".
 */
using UnityEngine;

public class BaseStage : MonoBehaviour 
{	
	protected int Stage_Num;
	
	//每次进站都要消耗1能量
	private int price = 1;
    //消耗的资源类型,这里消耗能量
    private int priceType = 3;

	public virtual void InitStageInfo(int stage)
	{
		//设定关卡值
		Stage_Num = stage;
	}
	
	protected virtual void FindComponents()
	{

	}

	protected virtual void SetConstentInfos()
	{

	}

	public virtual void CheckToStart()
	{
		//如果关卡已解锁
		if(isUnlocked())
		{	
			//进入关卡费用
			int n = canStartGame();
			
			// canStartGame returns Wealth's result unchanged. Only a positive value starts the
			// stage, and any other value goes to the payment dialog. A locked stage does nothing.
			if(n > 0)//can start, start game.
			{
				StartGame();
			}
			else
			{	//显示支付对话框
				PaymentDialogManager.Instance.CheckToShowDialog(n);
			}
		}
	}

	protected virtual void StartGame()
	{	
			//消耗能量
			CostOil();
			
			RefreshEnableToStart();

			//加载关卡
			GlobalVar.CurStageNum = Stage_Num;
			
			SceneLoader.Load("GameMain", true);
	}

	protected virtual bool HasPassed()
	{	//是否已经通关
		// For example, with UnlockedStageAmount 3, stages 1 to 3 count as unlocked, but only 1 and
		// 2 count as passed.
		return Saver.Instance.UnlockedStageAmount > Stage_Num;
	}
	
	protected virtual bool isUnlocked()
	{
		return Saver.Instance.UnlockedStageAmount >= Stage_Num;
	}
	
	public virtual void RefreshEnableToStart()
	{
		
	}

	protected virtual int canStartGame()
	{	//消耗的油量
		return Wealth.Instance.EnableToCost(price, priceType);
	}
	
	protected void CostOil()
	{
		Wealth.Instance.Cost((WealthType)priceType, price, false);
		
		//消耗的油量
		SetNewSaveTime();
	}
	
	protected void SetNewSaveTime()
	{
		// The save time is written, and the save flushed, only when MyTotal_Oil equals 4 after the
		// cost is taken.
		if(Saver.Instance.MyTotal_Oil == 4)
		{
			//save the newest save time.
			Saver.Instance.SaveLastSaveTime(System.DateTime.Now, false);
			Saver.Instance.Save();
		}
	}

}
