/*
 * Flags the lottery button's tip while lottery record 1 still has free draws.
 */
using UnityEngine;

public class LotteryButton : BaseButtonWithTip
{
    public void CheckToChangeInfos()
    {
        CheckToChangeInfo();
    }

    protected override bool HasSomethingChanged()
    {
        return hasFreeTimes();
    }

    private bool hasFreeTimes()
    {
        SLottery lotterySave = Saver.Instance.GetLotterySave(1);

        // Any remaining free draw counts as a change.
        return lotterySave.Remain_Free_Times > 0;
    }

    public void ShowLotteryDialog()
    {
        LotteryDialogManager.Instance.ShowLotteryDialog();

    }
}
