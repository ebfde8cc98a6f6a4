/*
 * Drives the prize wheel on screen. Each button press first checks that no spin or reroll is
 * running, then checks for free spins or whether the price can be paid. It then starts a coroutine
 * that charges the player, asks LotteryDataManager for a new item set or a drawn index, and plays
 * LotteryRefresher animations. A spin is a run of single steps of the highlight around the items,
 * advanced in Update by the Accelerate, Playing, SpeedDown and End states. The step counts are set
 * so that the last step lands on the drawn index. isPlaying and isRefreshing lock both entry
 * points until their coroutines end, and the prize is granted only after the highlight stops, or
 * at once when the panel is closed first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(LotteryRefresher))]
public class LotteryController : MonoBehaviour
{
    /// <summary>
    /// Number of full laps the highlight makes before it can come to rest on the result.
    /// </summary>
    private const int Circles = 5;

    private LotteryRefresher refresher;
    /// <summary>
    /// Set when a reroll or spin starts and cleared at the end of its coroutine or when the panel
    /// closes; while either is true, both public entry points log a warning and return.
    /// </summary>
    private bool isRefreshing = false;
    private bool isPlaying = false;
    /// <summary>
    /// True from the draw until its prize is granted.
    /// </summary>
    private bool hasPrizeToReceive = false;

    private enum LotteryState { Accelerate, Playing, SpeedDown, End }
    private LotteryState curState = LotteryState.End;

    /// <summary>
    /// Steps spent in each phase. AccelerateSteps is fixed, MovingSteps is recomputed for each spin
    /// in SetLotteryInfos, and SpeedDownStep is drawn from 3 to 6.
    /// </summary>
    private int AccelerateSteps = 5;
    private int MovingSteps = 60;
    private int SpeedDownStep = 0;
    private int LastSpeedDownStep = 0;
    private float delayToNext = float.MaxValue;

    /// <summary>
    /// lastPos is the wheel index the highlight starts from, which is the previous result.
    /// currentPos counts the steps taken this spin, not an index.
    /// </summary>
    private int lastPos = 0;
    private int currentPos = 0;
    private float startTime = 0;
    /// <summary>
    /// -1 means no result is pending; ResetLotteryInfos and InitInfos test it before using it as an
    /// index.
    /// </summary>
    private int ResultItem = -1;
    /// <summary>
    /// True after the last prize was already owned and was swapped for its replacement; the next
    /// spin first animates that slot.
    /// </summary>
    private bool HasItemToReplace = false;

    /// <summary>
    /// Kept at least 1 so the modulo in MoveToNext never divides by zero.
    /// </summary>
    private int ItemCount { get { return Mathf.Max(1, refresher.ItemCount); } }
    private StoreLotteryInfo LotteryInfo { get { return StoreTableManager.GetLotteryInfo(1); } }

    void Awake() { refresher = GetComponent<LotteryRefresher>(); }
    void Start()
    {
        refresher.InitComponents();

        List<StoreLotteryData> items = LotteryDataManager.Instance.CurLotteryItems;
        refresher.RefreshItemInfos(items);

        RefreshLotteryPrice();
        RefreshRefreshPrice();
    }

    #region Refresh Lottery Items

    private int CanRefresh() { return CanCost(LotteryInfo.Refresh_Price, LotteryInfo.Refresh_Price_Type); }
    public void CheckToRefreshItems()
    {
        if (isRefreshing || isPlaying) { Debug.LogWarning("Lottery Machine is working, you can not operate now!"); return; }

        // A positive value means the price can be paid; any other value is passed on to the
        // payment dialog.
        int enable = CanRefresh();
        if (enable > 0) { Refresh(); }
        else            { ShowPaymentDialog(enable); }
    }
    private void Refresh()
    {
        isRefreshing = true;
        // A reroll replaces every item, so a pending replacement animation for the old slot no
        // longer applies.
        HasItemToReplace = false;
        StartCoroutine(RefreshAndAnimate());
    }
    private IEnumerator RefreshAndAnimate()
    {
        int price = LotteryInfo.Refresh_Price;
        int price_type = LotteryInfo.Refresh_Price_Type;
        // The charge and the new item data take effect at once, but the UI is redrawn only after
        // the click animation, so the old items stay visible during it.
        CostWealth(price, price_type);
        LotteryDataManager.Instance.RefreshOnlyLotteryItems();
        GameEventManager.BuyProp(EPropType.Lottery, EPropID.LotteryRefresh, (EPriceType)price_type, price);

        float animTime = refresher.PlayAnimation(LotteryRefresher.AnimType.Refresh_Click);
        yield return new WaitForSeconds(animTime);

        List<StoreLotteryData> itemDatas = LotteryDataManager.Instance.CurLotteryItems;
        refresher.RefreshItemInfos(itemDatas);
        isRefreshing = false;
    }
    
    public void RefreshEnableStates() { refresher.RefreshEnableStates((hasFreeTimes() || CanLottery() > 0), (CanRefresh() > 0)); }
    private void ShowOrHideButtons(bool showLottery, bool showRefresh)
    {
        refresher.ShowOrHideButtons(showLottery, showRefresh);
    }
    #endregion

    #region Start to lottery

    private void RefreshLotteryPrice() { 
        // While free spins remain, the price shows as 0 and the free tag and state are switched
        // on.
        if (hasFreeTimes())
        {
            refresher.SetLotteryPrice(0, LotteryInfo.Price_Type);
        }
        else
            refresher.SetLotteryPrice(LotteryInfo.Price, LotteryInfo.Price_Type); 
        
        refresher.SetLotteryTag(hasFreeTimes());
        refresher.SetFreeTimeState(hasFreeTimes());
    }
    private void RefreshRefreshPrice() { refresher.SetRefreshPrice(LotteryInfo.Refresh_Price, LotteryInfo.Refresh_Price_Type); }

    public void CheckToStart()
    {
        if (isRefreshing || isPlaying) { Debug.LogWarning("Lottery Machine is working, you can not operate now!"); return; }

        // Free spins skip the affordability check entirely.
        if (hasFreeTimes()) { StartToLottery(); }
        else {
            int enable = CanLottery();
            if (enable > 0) { StartToLottery(); }
            else            { ShowPaymentDialog(enable); }
        }
    }
    private int CanLottery() { return CanCost(LotteryInfo.Price, LotteryInfo.Price_Type); }
    public bool hasFreeTimes() { return lotSave.Remain_Free_Times > 0; }

    /// <summary>
    /// Read from the save on every access, so the free-spin count used here is the one in the save,
    /// not LotteryDataManager's copy.
    /// </summary>
    private SLottery lotSave { get { return Saver.Instance.GetLotterySave(1); } }
    private void StartToLottery()
    {
        isPlaying = true;
        StartCoroutine(PrepareToLottery());
    }
    private IEnumerator PrepareToLottery()
    {
        refresher.ResetLotteryFX();
  

        // Before a new spin, the slot whose owned prize was replaced last time is redrawn with its
        // replacement, if that entry has an icon name.
        if (HasItemToReplace) {
            int pos = LotteryDataManager.Instance.CurLotteryItems.IndexOf(LotteryDataManager.Instance.Result_Object);
            StoreLotteryData data = LotteryDataManager.Instance.CurLotteryItems[pos];
            if (!string.IsNullOrEmpty(data.Replace_Object_Icon_Name)){
                float replaceAnimTime = refresher.SetReplaceItem(pos, data);
                yield return new WaitForSeconds(replaceAnimTime);
            }
            HasItemToReplace = false;
        }

        // Must run before SetLotteryInfos: it moves the previous result into lastPos so the wheel
        // continues from where it stopped.
        ResetLotteryInfos();

        int result = -1;
        // A free spin draws with the Free_Chance_Row odds and does not count as paid. A paid spin
        // uses the number of earlier paid spins as its odds row and then increments it, so the
        // fourth paid spin uses row 3, capped at Max_Chance_Row.
        if(hasFreeTimes()){
            result = LotteryDataManager.Instance.StartToLottery(LotteryInfo.Free_Chance_Row, LotteryInfo.Max_Chance_Row);
            int new_free_times = lotSave.Remain_Free_Times -1;
            Saver.Instance.SetLotteryRemainTimes(new_free_times);
            GameEventManager.BuyProp(EPropType.Lottery, EPropID.LotteryFree, EPriceType.Jewel, 0);
        }else{
            CostWealth(LotteryInfo.Price, LotteryInfo.Price_Type);
            int times = Saver.Instance.GetTotalLotteryTimes();
            result = LotteryDataManager.Instance.StartToLottery(times, LotteryInfo.Max_Chance_Row);
            times++;
            Saver.Instance.SetTotalLotteryTimes(times);
            GameEventManager.BuyProp(EPropType.Lottery, EPropID.LotteryPay, (EPriceType)LotteryInfo.Price_Type, LotteryInfo.Price);
        }
        hasPrizeToReceive = result != -1;
          
        if (result == -1)
        {
            Debug.LogError("Error!!! (about the lottery result)");
            StopCoroutine("PrepareToLottery");
        }

        float animTime = refresher.PlayAnimation(LotteryRefresher.AnimType.Lottery_Click);
        yield return new WaitForSeconds(animTime);
        // Runs after the free count was decremented, so it shows the price of the next spin.
        RefreshLotteryPrice();

        SetLotteryInfos(result);
        yield return new WaitForSeconds(0.5f);

        // The highlight starts lit on lastPos, and startTime is reset so the first step waits a
        // full Accelerate delay.
        FocusOnOff(lastPos, true);
        startTime = Time.time;
        curState = LotteryState.Accelerate;
        // Both buttons stay hidden until ShowResult brings them back.
        ShowOrHideButtons(false, false);
    }

    private void ResetLotteryInfos()
    {
        currentPos = 0;
        if (ResultItem >= 0) lastPos = ResultItem;
        else lastPos = 0;
        ResultItem = -1;
        SpeedDownStep = 0;
    }
    private void SetLotteryInfos(int result)
    {
        ResultItem = result;
        // Random.Range with ints excludes max, so this gives 3 to 6, never equal to the previous
        // spin's value.
        SpeedDownStep = GetRandomNum(3, 7, ref LastSpeedDownStep);
        // Sets the total steps to make the run end on ResultItem. Example: 12 items, lastPos 3,
        // result 7, SpeedDownStep 4 gives MovingSteps = 60 + 3 - 9 = 54, for a total of 5 + 54 + 4
        // = 63.
        MovingSteps = ItemCount * Circles + (ResultItem - lastPos - 1) - (AccelerateSteps + SpeedDownStep);
    }
    private int GetRandomNum(int min, int max, ref int last)
    {
        int rand = Random.Range(min, max);
        // Redraws recursively until the value differs from last, which always ends because the
        // range holds more than one value.
        if (rand == last) { return GetRandomNum(min, max, ref last); }
        else {
            last = rand;
            return rand;
        }
    }
    #endregion

    #region Update

    /// <summary>
    /// Clears the highlight and the position fields when the object is disabled, and ends a spin or
    /// reroll that the closing cut short: the drawn prize is granted and the board, price and
    /// buttons are shown as after a finished run.
    /// </summary>
    void OnDisable() { InitInfos(); }

    private void InitInfos()
    {
        if (hasPrizeToReceive) { HasItemToReplace = LotteryDataManager.Instance.ReceiveLotteryedObject(); hasPrizeToReceive = false; }
        if (isPlaying || isRefreshing)
        {
            FocusOnOff((currentPos + lastPos) % ItemCount, false);
            refresher.RefreshItemInfos(LotteryDataManager.Instance.CurLotteryItems);
            RefreshLotteryPrice();
            ShowOrHideButtons(true, true);
            curState = LotteryState.End;
            isPlaying = false;
            isRefreshing = false;
        }
        currentPos = 0;
        lastPos = 0;
        if (ResultItem >= 0)
        { 
            FocusOnOff(ResultItem, false); 
            SetCurrentMarkTo(currentPos, false);
        }
        ResultItem = -1;
        SpeedDownStep = 0;
    }

    void Update()
    {
        if (curState != LotteryState.End)
        {
            switch (curState)
            {
                case LotteryState.Accelerate:
                    delayToNext = 0.2f;
                    break;
                case LotteryState.Playing:
                    delayToNext = 0.05f;
                    break;
                case LotteryState.SpeedDown:
                    // The delay grows with each step into the slow-down. With SpeedDownStep 4, the
                    // offsets 0, 1, 2, 3, 4 give 0.05, 0.2375, 0.425, 0.6125 and 0.8 seconds.
                    delayToNext = Mathf.Clamp(0.05f + 0.75f / Mathf.Max(1, SpeedDownStep) * (currentPos - AccelerateSteps - MovingSteps), 0.05f, 0.8f);
                    break;
            }

            // Takes at most one step per frame, once the state's delay has passed since the last
            // step.
            if (Time.time - startTime > delayToNext)
            {
                startTime = Time.time;
                MoveToNext();
            }
        }
    }
    private void FocusOnOff(int pos, bool isOn)
    {
        refresher.FocusOnOff(pos, isOn);
    }
    private void SetCurrentMarkTo(int pos, bool toShow = true)
    {
        refresher.SetCurrentMarkTo(pos, toShow);
    }
    private void ShowCurrentMark(bool toShow)
    {
        refresher.ShowCurrentMark(toShow);
    }

    private void MoveToNext()
    {
        currentPos++;

        // Adding lastPos makes step n light the index n places after the start and unlight the one
        // before it.
        FocusOnOff((currentPos + lastPos) % ItemCount, true);
        FocusOnOff((currentPos + lastPos - 1) % ItemCount, false);
        SoundPlayManager.PlaySound(ESoundName.ui_Lottery,1);
        CheckToChangeState();
    }

    private void CheckToChangeState()
    {
        // End comes only when currentPos passes the total, so one more step follows it. In the
        // example, End comes at step 64, and (64 + 3) % 12 = 7, which is exactly ResultItem.
        if (currentPos < AccelerateSteps)
            curState = LotteryState.Accelerate;
        else if (currentPos < MovingSteps + AccelerateSteps)
            curState = LotteryState.Playing;
        else if (currentPos < SpeedDownStep + MovingSteps + AccelerateSteps)
            curState = LotteryState.SpeedDown;
        else if (currentPos > SpeedDownStep + MovingSteps + AccelerateSteps)
        {
            curState = LotteryState.End;
            EndLottery();
        }
    }

    private void EndLottery()
    {
        float animTime = refresher.PlayAnimation(LotteryRefresher.AnimType.Lottery_End);
        StartCoroutine(ShowResult(animTime));
    }

    private IEnumerator ShowResult(float endTime)
    {
        yield return new WaitForSeconds(endTime);
       
        // True means the prize was already owned and its replacement was granted instead; the flag
        // makes the next spin show the replacement in that slot.
        HasItemToReplace = LotteryDataManager.Instance.ReceiveLotteryedObject();
        hasPrizeToReceive = false;

        StoreButton storeButton = Object.FindObjectOfType<StoreButton>();
        if (storeButton != null) { storeButton.CheckToChangeInfo(); }

        yield return new WaitForSeconds(0.5f);

        // The buttons come back only after the grant, the StoreButton update and a further half
        // second.
        isPlaying = false;
        ShowOrHideButtons(true, true);
    }
    #endregion

    #region Some Helps

    private int CanCost(int price, int priceType) { return Wealth.Instance.EnableToCost(price, priceType); }
    private void CostWealth(int price, int priceType) { Wealth.Instance.Cost((WealthType)priceType, price, false); }

    private void ShowPaymentDialog(int res) { PaymentDialogManager.Instance.CheckToShowDialog(res); }
    #endregion
}
