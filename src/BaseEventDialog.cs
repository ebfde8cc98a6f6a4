/*
 * Shared base for purchasable offer dialogs. A subclass starts a platform purchase and receives
 * the result through BuyWithPackageAction. It then grants items with ReceiveItems and calls
 * OnChargeFinish, which runs the onFinish callbacks once the subclass reports its packages as no
 * longer buyable.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseEventDialog : MonoBehaviour
{
    /// <summary>
    /// Callbacks that OnChargeFinish runs once and then removes.
    /// </summary>
    public EventCallBack onFinish;

    public virtual void BuyWithPackageAction(string key, int childType)
    {
    }

    protected virtual void OnBuySucceed()
    {
    }

    /// <summary>
    /// The default counts as disabled, so a subclass without an override fires onFinish on the
    /// first OnChargeFinish.
    /// </summary>
    public virtual bool PackagesIsDisabled()
    {
        return true;
    }

    protected void ReceiveItems(List<ItemPair> items)
    {
        if (items != null)
        {
            bool isToSave = false;
            bool isSaveAll = false;
            // The save flags depend on the scene. Every listed scene saves, only the store scene
            // saves everything, and any other scene passes false for both.
            if (Application.loadedLevelName == "GameMain")
            {
                isToSave = true;
                isSaveAll = false;
            }
            else if (Application.loadedLevelName == "Main Menu")
            {
                isToSave = true;
                isSaveAll = false;
            }
            else if (Application.loadedLevelName == "Map Scene")
            {
                isToSave = true;
                isSaveAll = false;
            }
            else if (Application.loadedLevelName == "Store Scene")
            {
                isToSave = true;
                isSaveAll = true;
            }
            foreach (var item in items)
            {
                Saver.Instance.ReceivePresent(item.ID, item.Amount, false, isToSave, isSaveAll);
            }
            foreach (var item in items)
            {
                // In the store, granted items can unlock store cards right away.
                if (Application.loadedLevelName == "Store Scene" && StoreCardListManager.Instance != null)
                {
                    StoreCardListManager.Instance.UnlockCardByPackageAction(item.ID);
                }
            }
               // Refreshes the scene's own hint display so the new items show: the game-over
               // dialog in the main game, and the store button on the map.
               if (Application.loadedLevelName == "GameMain")
            {
                GameOverDialog dialog = UnityEngine.Object.FindObjectOfType<GameOverDialog>();
                if (dialog != null)
                {
                    dialog.CheckToCreateTipInfo();
                }
            }
            else if (Application.loadedLevelName == "Map Scene")
            {
                StoreButton storeButton = UnityEngine.Object.FindObjectOfType<StoreButton>();
                if (storeButton != null)
                {
                    storeButton.CheckToChangeInfo();
                }
            }
        }
    }

    protected void ClearDelegates()
    {
        if (onFinish != null)
        {
            // Removes each subscriber in turn. After the loop, onFinish is null.
            System.Delegate[] subDels = onFinish.GetInvocationList();
            for (int i = 0; i < subDels.Length; i++)
            {
                 onFinish -= subDels[i] as EventCallBack;
            }
        }
    }

    public void OnChargeFinish()
    {
        // onFinish fires only when the subclass says its packages can no longer be bought. It is
        // then cleared, so it fires once.
        if (PackagesIsDisabled() && onFinish != null)
        {
            onFinish();
            ClearDelegates();
        }
    }
}
