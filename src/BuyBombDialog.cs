/*
 * Button handlers for the buy-bomb dialog: confirming opens the jewel payment dialog and hides
 * this one without resuming play, while cancelling hides it and resumes.
 */
using UnityEngine;

public class BuyBombDialog : MonoBehaviour
{
    public void Confirm()
    { 
        PaymentDialogManager.Instance.ShowPaymentDialogWithJewel();

        GameUIDialogManager.Instance.HideBuyBombDialog();
    }

    public void Cancel()
    { 
        GameUIDialogManager.Instance.HideBuyBombDialogAndResume();
    }
}
