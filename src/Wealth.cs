/*
 * Keeps player currency and its display in step. Spending and adding go through Saver, and then
 * the on-screen wealth bar and any observers present are refreshed so every view shows the new
 * totals. One shared instance is created on first access.
 */
using UnityEngine;

public class Wealth
{
    private Wealth()
    {
    }

    private static Wealth instance = null;
    /// <summary>
    /// The object is created on the first read. The constructor is private, so this property is the
    /// only way to reach it.
    /// </summary>
    public static Wealth Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Wealth();
            }
            return instance;
        }
    }

    /// <summary>
    /// Short form that passes saveNow as true.
    /// </summary>
    public void Cost(WealthType wealthType, int price)
    {
        Cost(wealthType, price, true);
    }

    public void Cost(WealthType wealthType, int price, bool saveNow)
    {
        // A negative price is refused with an error and nothing changes. A price of zero goes
        // through.
        if (price < 0)
        {
            Debug.LogError("The price mustn't be less than 0.");
            return;
        }

        Saver.Instance.CostWealth(wealthType, price, saveNow);

        if (WealthUI.Instance != null)
        {
            WealthUI.Instance.RefreshWealthUI();
        }

        if (WealthObserver.Instance != null)
        {
            WealthObserver.Instance.RefreshAll();
        }
    }

    public void Add(WealthType wealthType, int value)
    {
        Add(wealthType, value, true);
    }

    public void Add(WealthType wealthType, int value, bool saveNow)
    {
        // Zero and negative amounts are both refused here.
        if (value <= 0)
        {
            Debug.LogError("The value mustn't be less than 0.");
            return;
        }

        Saver.Instance.AddWealth(wealthType, value, saveNow);

        if (WealthUI.Instance != null)
        {
            WealthUI.Instance.RefreshWealthUI();
        }

        if (WealthObserver.Instance != null)
        {
            WealthObserver.Instance.RefreshAll();
        }
    }

    /// <summary>
    /// Packs two answers into one number: the sign says affordable (positive) or not (negative),
    /// and the size is the price type. For example, type 2 with too few jewels gives -1 * 2 = -2.
    /// An unknown type leaves result at 1, so the type itself comes back.
    /// </summary>
    public int EnableToCost(int price, int priceType)
    {
        int result = 1;
        if (priceType == 1)
        {
            result = Saver.Instance.MyTotal_Gold >= price ? 1 : -1;
        }
        else if (priceType == 2)
        {
            result = Saver.Instance.MyTotal_Jewel >= price ? 1 : -1;
        }
        else if (priceType == 3)
        {
            result = Saver.Instance.MyTotal_Oil >= price ? 1 : -1;
        }

        return result * priceType;
    }

    /// <summary>
    /// Same check as a plain bool. Unknown price types return false.
    /// </summary>
    public bool CanCost(int price, int priceType)
    {
        if (priceType == 1)
        {
            return Saver.Instance.MyTotal_Gold >= price;
        }
        else if (priceType == 2)
        {
            return Saver.Instance.MyTotal_Jewel >= price;
        }
        else if (priceType == 3)
        {
            return Saver.Instance.MyTotal_Oil >= price;
        }
        return false;
    }
}
