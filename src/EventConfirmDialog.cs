/*
 * Runs callbacks supplied by the caller when the player confirms or cancels. The callbacks sit in
 * static lists, so every instance shares one pending pair. Each choice runs its own list and then
 * empties both lists of the pair it ran, so a pair that a callback sets meanwhile is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventConfirmDialog : MonoBehaviour
{
    public EventConfirmDialog()
    {
    }

    private static List<EventCallBack> onSucceedDel = new List<EventCallBack>();
    private static List<EventCallBack> onFailedDel = new List<EventCallBack>();

    private static void ClearDelegates(List<EventCallBack> succeedDel, List<EventCallBack> failedDel)
    {
        succeedDel.Clear();
        failedDel.Clear();
    }

    /// <summary>
    /// Keeps the caller's lists themselves, not copies, so the clearing after Confirm or Cancel
    /// also empties those lists.
    /// </summary>
    public static void SetDel(List<EventCallBack> onSucceed, List<EventCallBack> onFailed)
    {
        onSucceedDel = onSucceed;
        onFailedDel = onFailed;
    }

    public static void SetDel(EventCallBack onSucceed, EventCallBack onFailed)
    {
        List<EventCallBack> listSucceed = new List<EventCallBack>();
        listSucceed.Add(onSucceed);
        List<EventCallBack> listFailed = new List<EventCallBack>();
        listFailed.Add(onFailed);
        SetDel(listSucceed, listFailed);
    }

    public static void Excute(List<EventCallBack> dels)
    {
        if (dels != null)
        {
            foreach (var item in dels)
            {
                Excute(item);
            }
        }
    }

    /// <summary>
    /// Null entries are skipped.
    /// </summary>
    public static void Excute(EventCallBack del)
    {
        if (del != null)
        {
            del();
        }
    }

    public void Confirm()
    {
        List<EventCallBack> succeedDel = onSucceedDel, failedDel = onFailedDel;
        Excute(succeedDel);
        ClearDelegates(succeedDel, failedDel);
    }

    public void Cancel()
    {
        List<EventCallBack> succeedDel = onSucceedDel, failedDel = onFailedDel;
        Excute(failedDel);
        ClearDelegates(succeedDel, failedDel);
    }

 }
