/*
 * Decides which benefit-package offers pop up in the main menu, the map, the store and before a
 * payment. Menu, store and pre-payment each move a step counter through packages 3, 4 and then 99,
 * offering the next unsold package on each call. The map instead walks a configured list and
 * records which offers were seen today. The pre-payment chain ends by passing the remembered
 * wealth type to the payment dialog. Everything except the daily reward needs the
 * UseRecommandDialog config value to be 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecommendDialogManager : MonoBehaviour
{
    private static RecommendDialogManager _instance;
    public static RecommendDialogManager Instance { get { return _instance; } }

    /// <summary>
    /// Step counters: 3 and 4 name the package to offer next, and 99 means done. 99 is not a known
    /// package, so CheckIfCanShowBenefitDialog leaves isSold true and nothing is shown at that
    /// step.
    /// </summary>
    private int pkg_dialog_num_menu = 3;   
    private int pkg_dialog_num_store = 3;  

    private static Dictionary<string, int> fl;
    /// <summary>
    /// Wealth type stored by TryToShowPayDialog. -1 means no payment is pending.
    /// </summary>
    private int wType = -1;   
    /// <summary>
    /// Starts at 99, so with the config flag off the pre-payment chain goes straight to the payment
    /// dialog.
    /// </summary>
    private int pkg_dialog_num_before_pay = 99;   

    void Awake()
    {
        _instance = this;
    }

    void OnLevelWasLoaded(int level)
    {
        // Runs 0.3 seconds after each scene load rather than during it.
        Invoke("CheckToShowDialog", 0.3f);
    }

    public void CheckToShowDialog()
    {
        string curLevelName = Application.loadedLevelName;
        bool isTutorialStage = PanelTutorialsManager.HasSceneTutorial(curLevelName);

        // Tutorial scenes never show offers.
        if(isTutorialStage)
        {
            return;
        }

        switch (curLevelName)
        {
            case "Main Menu":
                // Each load of the menu restarts its counter at package 3. The store does the same
                // below.
                pkg_dialog_num_menu = 3;
                CheckToShowDialogInMenu();
                break;

            case "Map Scene":
                CheckToShowDialogInMap();
                break;

            case "Store Scene":
                pkg_dialog_num_store = 3;
                CheckToShowDialogInStore();
                break;
        }
    }

    public void CheckToShowDialogInMenu()
    {
        // An unclaimed daily reward comes first: it is shown and granted, and no package offer
        // appears on this call.
        if(!Saver.Instance.GetDailyRewardSave().HasReceivedReward)
        {
            MenuDialogManager.Instance.ShowDailyRewardDialog();
            DailyRewardManager.Instance.ReceiveDailyReward();

            pkg_dialog_num_menu = 3;
            return;
        }

        int use = Config.GetIntValue(Config.EIntValue.UseRecommandDialog, 0);
        if (use != 1)
        {
            return;
        }

        // Each call shows at most one offer. From 3 the counter moves to 4, and if package 3 was
        // already sold it tries 4 at once. From 4 it moves to 99, after which calls show nothing.
        bool canShow = CheckToShowBenefitDialog(pkg_dialog_num_menu);
        if (pkg_dialog_num_menu == 3)
        {
            pkg_dialog_num_menu = 4;
            if (!canShow)
            {
                CheckToShowDialogInMenu();
            }
        }
        else if (pkg_dialog_num_menu == 4)
        {
            pkg_dialog_num_menu = 99;
        }
    }

    public void CheckToShowDialogInMap()
    {
        int use = Config.GetIntValue(Config.EIntValue.UseRecommandDialog, 0);
        if (use != 1)
        {
            return;
        }

        int[] nums = Config.GetConfigIdList(Config.EConfig.RecDialogsInMap).ToArray();

        foreach (int num in nums)
        {
            // A sold entry is marked as seen for today if it is not marked yet, and is then
            // skipped.
            bool canShow = CheckIfCanShowBenefitDialog(num);
            if (!canShow)
            {
                if(!Saver.Instance.HasShownDialogToday(num))
                {
                    Saver.Instance.AddRecDialogInMap(num, true);
                }
                continue;
            }

            bool hasShown = Saver.Instance.HasShownDialogToday(num);
            // The first unsold entry already shown today ends the scan, so later entries are not
            // offered while it stands.
            if (hasShown)
            {
                break;
            }

            bool isToShow = CheckToShowBenefitDialog(num);
             
            // Packages 1 and 2 share one offer, so both are recorded. Only the second record
            // passes true.
            if (num == 1 || num == 2)
            {
                Saver.Instance.AddRecDialogInMap(1, false);
                Saver.Instance.AddRecDialogInMap(2, true);
            }
            else if (num == 3)
            {
                Saver.Instance.AddRecDialogInMap(3, true);
            }
            else if (num == 4)
            {
                Saver.Instance.AddRecDialogInMap(4, true);
            }

            // At most one map offer is shown per call.
            if (isToShow)
            {
                break;
            }
        }
    }

    public void CheckToShowDialogInStore()
    {
        int use = Config.GetIntValue(Config.EIntValue.UseRecommandDialog, 0);
        if (use != 1)
        {
            return;
        }

        bool canShow = CheckToShowBenefitDialog(pkg_dialog_num_store);
        // Unlike the menu, showing package 3 here jumps straight to 99. Package 4 is offered only
        // when package 3 is already sold.
        if (pkg_dialog_num_store == 3)
        {
            if (!canShow)
            {
                pkg_dialog_num_store = 4;
                CheckToShowDialogInStore();
            }
            else
            {
                pkg_dialog_num_store = 99;
            }
        }
        else if (pkg_dialog_num_store == 4)
        {
            pkg_dialog_num_store = 99;
        }
    }

    public bool IsToPay()
    {
        return !(wType == -1);
    }

    public void TryToShowPayDialog(WealthType type)
    {
        wType = (int)type;
        int use = Config.GetIntValue(Config.EIntValue.UseRecommandDialog, 0);
        if (use == 1)
        {
            // With the flag off, the counter keeps its current value, normally 99, so the payment
            // dialog follows directly.
            pkg_dialog_num_before_pay = 3;
        }
        CheckToShowDialogBeforePay();
    }

    public void CheckToShowDialogBeforePay()
    {
        // The method calls itself again each time a step shows nothing, so one call walks 3, 4, 99
        // until an offer appears. If an offer is shown, the chain stops at the next step and needs
        // another call to continue.
        bool canShow = CheckToShowBenefitDialog(pkg_dialog_num_before_pay);

        if(pkg_dialog_num_before_pay == 3)
        {
            pkg_dialog_num_before_pay = 4;
            if(!canShow)
            {
                CheckToShowDialogBeforePay();
            }
        }
        else if(pkg_dialog_num_before_pay == 4)
        {
            pkg_dialog_num_before_pay = 99;

            if (!canShow)
            {
                CheckToShowDialogBeforePay();
            }
        }
        else if(pkg_dialog_num_before_pay == 99)
        {
            if (IsToPay())
            {
                // The type is passed negated, so a type of 2 arrives as -2. wType is then reset,
                // which makes IsToPay return false.
                int wt = -wType;
                PaymentDialogManager.Instance.CheckToShowDialog(wt);
            }
            wType = -1;
        }
    }

    private bool CheckIfCanShowBenefitDialog(int num)
    {
        bool isSold = true;
        if (num == 1 || num == 2)
        {
            // Packages 1 and 2 count as sold only when both are.
            isSold = BenefitPackageDialog.Instance.PackageIsSold(1) && BenefitPackageDialog.Instance.PackageIsSold(2);
        }
        else if (num == 3)
        {
            isSold = BenefitPackageDialog.Instance.PackageIsSold(3);
        }
        else if (num == 4)
        {
            isSold = BenefitPackageDialog.Instance.PackageIsSold(4);
        }
        return !isSold;
    }

    /// <summary>
    /// Shows the dialog, and returns true, only when the package is unsold.
    /// </summary>
    private bool CheckToShowBenefitDialog(int num)
    {
        if (CheckIfCanShowBenefitDialog(num))
        {
            SharedDialogManager.Instance.ShowBenefitPackageDialog(num);
            return true;
        }
        return false;
    }
}
