/*
 * Shows and hides the wheel dialog and its result dialog through a GuiAnimControl on the same
 * object, adding one if none is there. Awake stores this component as Instance, so Instance is
 * null until the object wakes. Showing activates a dialog before animating it, while hiding is
 * passed entirely to HideDialogAndSetDisabled.
 */
using UnityEngine;

public class LotteryDialogManager : MonoBehaviour
{
    private static LotteryDialogManager _instance;
    public static LotteryDialogManager Instance { get { return _instance; } }

    private GuiAnimControl animController;

    public GameObject lotteryDialog;
    public GameObject lotteryResultDialog;
    
    void Awake()
    {
        _instance = this;
        animController = GetComponent<GuiAnimControl>();
        if (animController == null) { animController = gameObject.AddComponent<GuiAnimControl>(); }
    }

    public void ShowLotteryDialog()
    {
        lotteryDialog.SetActive(true);
        animController.ShowDialogAnimately(lotteryDialog);
    }
    
    public void HideLotteryDialog()
    {
        animController.HideDialogAndSetDisabled(lotteryDialog);
    }
    public void ShowResultDialog()
    {
        lotteryResultDialog.SetActive(true);
        animController.ShowDialogAnimately(lotteryResultDialog);
    }
    public void HideResultDialog()
    {
        animController.HideDialogAndSetDisabled(lotteryResultDialog);
    }

    /// <summary>
    /// Opens the result dialog first, then passes the values to the LotteryResultDialog on that
    /// object.
    /// </summary>
    public void ShowLotteryResult(StoreLotteryData lotteryObj, int replaceGold, int stableGoldBonus, Transform fromPos)
    {
        ShowResultDialog();
        lotteryResultDialog.GetComponent<LotteryResultDialog>().SetResult(lotteryObj, replaceGold, stableGoldBonus, fromPos);
    }
}
