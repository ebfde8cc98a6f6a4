/*
 * Public parameterless methods that each forward to one singleton dialog manager, giving UI events
 * a no-argument target for the payment, recommended-purchase, lottery, achievement and
 * reward-package dialogs. Each call needs that manager's Instance to be set, and nothing here
 * checks for null.
 */
using UnityEngine;

public class MessageSender : MonoBehaviour 
{
	public void ShowPaymentDialog()
	{
		// The plain payment dialog defaults to the gold variant.
		ShowPaymentDialogWithGold();
	}
	
	public void ShowPaymentDialogWithGold()
	{
		PaymentDialogManager.Instance.ShowPaymentDialogWithGold();
	}
	
	public void ShowPaymentDialogWithOil()
	{
		PaymentDialogManager.Instance.ShowPaymentDialogWithOil();
	}
	
	public void ShowPaymentDialogWithJewel()
	{
		PaymentDialogManager.Instance.ShowPaymentDialogWithJewel();
	}

	/// <summary>
	/// 消息 - 试图显示官方推荐的付费购买对话框
	/// </summary>
	public void TryToShowPayDialogWithGold()
	{
		// Each TryToShow method passes a fixed WealthType, so one method exists per currency.
		RecommendDialogManager.Instance.TryToShowPayDialog(WealthType.Gold);
	}
	
	public void TryToShowPayDialogWithJewel()
	{
		RecommendDialogManager.Instance.TryToShowPayDialog(WealthType.Jewel);
	}
	
	public void TryToShowPayDialogWithOil()
	{
		RecommendDialogManager.Instance.TryToShowPayDialog(WealthType.Oil);
	}

	/// <summary>
	/// 消息 - 显示抽奖对话框
	/// </summary>
	public void ShowLotteryDialog()
	{
		LotteryDialogManager.Instance.ShowLotteryDialog();
	}
	
	/// <summary>
	/// 消息 - 显示成就对话框
	/// </summary>
	public void ShowAchieveDialog()
	{
		AchieveDialogManager.Instance.ShowAchievementDialog();
	}

	/// <summary>
	/// 消息 - 显示超值礼包1对话框
	/// </summary>
	public void ShowBenefitPackageDialog_1()
	{
		// The package number is fixed per method, 1 to 4, so each of these four methods opens one
		// package.
		SharedDialogManager.Instance.ShowBenefitPackageDialog(1);
	}

	/// <summary>
	/// 消息 - 显示超值礼包2对话框
	/// </summary>
	public void ShowBenefitPackageDialog_2()
	{
		SharedDialogManager.Instance.ShowBenefitPackageDialog(2);
	}

	/// <summary>
	/// 消息 - 显示超值礼包3对话框
	/// </summary>
	public void ShowBenefitPackageDialog_3()
	{
		SharedDialogManager.Instance.ShowBenefitPackageDialog(3);
	}

	/// <summary>
	/// 消息 - 显示超值礼包4对话框
	/// </summary>
	public void ShowBenefitPackageDialog_4()
	{
		SharedDialogManager.Instance.ShowBenefitPackageDialog(4);
	}

	/// <summary>
	/// 消息 - 显示限时礼包对话框
	/// </summary>
	public void ShowTimeLimitDialog()
	{
		SharedDialogManager.Instance.ShowTimeLimitDialog();
	}

	/// <summary>
	/// 消息 - 显示首次充值奖励对话框
	/// </summary>
	public void ShowFirstChargeDialog()
	{
		SharedDialogManager.Instance.ShowFirstChargeDialog();
	}

	/// <summary>
	/// 消息 - 显示新手引导奖励对话框
	/// </summary>
	public void ShowNewPlayerDialog()
	{
		SharedDialogManager.Instance.ShowNewPlayerDialog();
	}
}
