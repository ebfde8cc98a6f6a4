/*
 * Runs a daily two-hour offer window counted from the first login of the day. While the dialog is
 * enabled, a tick every second resets the day when needed, asks Saver whether the package can
 * still be bought, and shows the time left. Buying disables the offer until the next reset. A buy
 * click starts a platform purchase whose result returns through BuyWithPackageAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TimeLimitDialog : BaseEventDialog
{
    /// <summary>
    /// Window length of 7200 seconds.
    /// </summary>
    private const int LimitSeconds = 2 * 60 * 60;   
    
    private static TimeLimitDialog _instance;
    public static TimeLimitDialog Instance
    {
        get 
        {
            return _instance;
        }
    }

    public UILabel time_lab;
    public UILabel btn_tag;
    public UILabel item_amount;
    public UISprite item_icon;

    private GameObject fx;
    private bool hasInitedComp = false;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Name passed to InvokeRepeating and CancelInvoke. It must match the tick method's name.
    /// </summary>
    private string methodName = "CheckToRefreshInfos";

    private void InitComponents()
    {
        List<ItemPair> items = StoreTableManager.GetTimeLimitPackageInfos(1);
        ItemPair item = items[0];

        item_icon.spriteName = GlobalVar.GetObjectIconName(item.ID);
        item_amount.text = "" + item.Amount;

        SetButtonState(CanBuyPackage());
    }

    private void SetButtonState(bool isEnabled)
    {
        if (isEnabled)
        {
            btn_tag.text = StringTable.GetTag(StringTag.ReceiveNow);
        }
        else
        {
            btn_tag.text = StringTable.GetTag(StringTag.CantReceive);
        }
    }

    private void SetTime(int totalSeconds)
    {
        if (totalSeconds < 0)
        {
            totalSeconds = 0;
        }

        // Example: 3725 seconds gives 1 hour, (3725 - 3600) / 60 = 2 minutes and 5 seconds, shown
        // as 01:02:05. The last minute is drawn in red.
        if (time_lab != null)
        {
            int hour = totalSeconds / (60 * 60);
            int minute = (totalSeconds - hour * 60 * 60) / 60;
            int second = totalSeconds % 60;

            string str_hour = hour < 10 ? "0" + hour : "" + hour;
            string str_minute = minute < 10 ? "0" + minute : "" + minute;
            string str_second = second < 10 ? "0" + second : "" + second;

            time_lab.text = str_hour + ":" + str_minute + ":" + str_second;

            if(totalSeconds < 60)
            {
                 time_lab.color = Color.red;
            }
            else
            {
                 time_lab.color = Color.white;
            }
        }
    }

    void OnEnable()
    {
        // The first tick runs at once, then every second until the dialog is disabled.
        InvokeRepeating(methodName, 0f, 1f);
    }
    void OnDisable()
    {
        if (IsInvoking(methodName))
        {
            CancelInvoke(methodName);
        }
    }

    /// <summary>
    /// Set on each tick. CanBuyPackage reads the last value, so before the first tick it is 0 and
    /// the package counts as unavailable.
    /// </summary>
    private int remainSecond;
    
    private void CheckToRefreshInfos()
    {
        if(!hasInitedComp)
        {
            // Runs on the first tick. The button state it sets is always overwritten later in the
            // same tick.
            InitComponents();
            hasInitedComp = true;
        }

        if (CheckTime.CheckIfNewDay())
        {
            SetNewDay();
        }

        bool isEnabled = Saver.Instance.CheckIfCanBuyTimeLimitPackage();

        if (!isEnabled)
        {
            SetToDisable();
            return;
        }

        // Example: first login at 09:00 and now 10:30 gives 5400 seconds, so 7200 - 5400 = 1800
        // remain, shown as 00:30:00. Elapsed time is capped at one day.
        TimeSpan span = DateTime.Now - Saver.Instance.GetFirstLoginTimeOfToday();
        double total = span.TotalSeconds;
        
        if(total > 24 * 60 * 60)
        {
            total = 24 * 60 * 60;
        }

        remainSecond = LimitSeconds - (int)total;
        SetButtonState(IsInTime());
        SetTime(Mathf.Max(0, remainSecond));
    }

    private bool IsInTime()
    {
        // A negative elapsed time, when the clock is before the stored first login, pushes
        // remainSecond past the window, which also counts as out of time.
        if (remainSecond <= 0 || remainSecond > LimitSeconds)
        {
            return false;
        }
        return true;
    }

    public void SetNewDay()
    {
        // Resets the window start to now and clears the purchase count, then shows a full two
        // hours.
        Saver.Instance.SetFirstLoginTimeOfToday(DateTime.Now, false);
        Saver.Instance.ResetTimeLimitPackageCount();

        SetTime(LimitSeconds);
        SetButtonState(true);
        remainSecond = LimitSeconds;
    }

    private void SetToDisable()
    {
        SetButtonState(false);
        SetTime(0);
        remainSecond = 0;
    }

    public bool CanBuyPackage()
    {
        if (Saver.Instance.CheckIfCanBuyTimeLimitPackage() && IsInTime())
        {
            return true;
        }

        return false;
    }

    public override bool PackagesIsDisabled()
    {
        return !CanBuyPackage();
    }

    public void CheckToBuyPackage()
    {
        if (PackagesIsDisabled())
        {
            return;
        }
        BuyPackage();
    }

    private void BuyPackage()
    {
        EPayType payType = PlatformPayHelper.GetPackagePayTypeFrom(StorePackageType.Time_Limit, 1);
        PlatformBuyManager.Instance.BuyGoods(payType);
    }

    public override void BuyWithPackageAction(string key, int childType)
    {
        // Only package 1 of the time-limit type is accepted.
        if (key == StorePackageType.Time_Limit.ToString() && childType == 1)
        {
            OnBuySucceed();
        }
        else
        {
            Debug.LogError("Unknown Package.");
        }
    }

    protected override void OnBuySucceed()
    {
        List<ItemPair> items = StoreTableManager.GetTimeLimitPackageInfos(1);
        ReceiveItems(items);
        Saver.Instance.BuyTimeLimitPackage();
        Saver.Instance.Save();

        TipMessageManager.Instance.ShowResultDialog();

        // Shows the button as disabled and the timer at zero. The next tick recomputes both from
        // Saver.
        SetToDisable();

        OnChargeFinish();
    }

    private void OnBuyFailed()
    {
    }
}
