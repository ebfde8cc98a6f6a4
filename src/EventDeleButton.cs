/*
 * A button in the scene that opens a benefit package offer and draws attention while its package
 * is unsold. Sold state comes from BenefitPackageDialog.Instance. Once the package is sold out,
 * the effect object is hidden and the scale tween removed. BenefitPackageDialog refreshes all such
 * buttons after each purchase.
 */
using UnityEngine;

public class EventDeleButton : MonoBehaviour
{
    public GameObject fx_obj;

    private TweenScale ts;

    public ButtonType type = ButtonType.BenefitPackage_1_2;

    public enum ButtonType
    {
        FirstCharge = 0, 
        TimeLimit = 1, 
        NewPlayer = 2,
        BenefitPackage_1_2 = 3, 
        BenefitPackage_3 = 4,
        BenefitPackage_4 = 5
    }

    void OnEnable()
    {
       // With ShowPkgButtons unset or 0, the button hides itself.
       if(Config.GetIntValue(Config.EIntValue.ShowPkgButtons, 0) == 0)
       {
           this.gameObject.SetActive(false);
           return;
       }
    }

    void Start()
    {
        ts = GetComponentInChildren<TweenScale>();
        RefreshButtonState();
    }

    public void RefreshButtonState()
    {
        if (PackageIsSoldOut())
        {
            OnFinished();
        }
        else
        {
            // Only the package 4 button gets a pulse added in code, and only when none exists. The
            // AnimateTarget child scales to 1.05 and back every 0.8 seconds, with flat tangents
            // easing each end.
            if (type == ButtonType.BenefitPackage_4 && ts == null)
            {
                Transform t = transform.FindChild("AnimateTarget");
                if (t == null)
                {
                    return;
                }
                ts = t.gameObject.AddComponent<TweenScale>();
                ts.to = new Vector3(1.05f, 1.05f, 1f);
                ts.duration = 0.8f;
                ts.style = UITweener.Style.PingPong;
                AnimationCurve ac = new AnimationCurve();
                ac.AddKey(new Keyframe(0, 0, 0, 0));
                ac.AddKey(new Keyframe(1, 1, 0, 0));
                ts.animationCurve = ac;
            }
        }
    }

    public bool PackageIsSoldOut()
    {
        if(type == ButtonType.BenefitPackage_1_2)
        {
            return BenefitPackageDialog.Instance.PackageIsSold(1) && BenefitPackageDialog.Instance.PackageIsSold(2);
        }
        else if(type == ButtonType.BenefitPackage_3)
        {
            return BenefitPackageDialog.Instance.PackageIsSold(3);
        }
        else if (type == ButtonType.BenefitPackage_4)
        {
            return BenefitPackageDialog.Instance.PackageIsSold(4);
        }
        // Types other than the three benefit buttons count as sold out, so they lose their effects
        // and clicks on them do nothing.
        return true;
    }

    private void OnFinished()
    {
        if (fx_obj != null)
        {
            fx_obj.SetActive(false);
        }

        if (ts != null)
        {
            Destroy(ts);
        }
    }

    void OnClick()
    {
        // The 1_2 button opens offer 1, the same number RecommendDialogManager uses for packages 1
        // and 2.
        if(type == ButtonType.BenefitPackage_1_2)
        {
            SharedDialogManager.Instance.ShowBenefitPackageDialog(1);
        }
        else if (type == ButtonType.BenefitPackage_3)
        {
            SharedDialogManager.Instance.ShowBenefitPackageDialog(3);
        }
        else if (type == ButtonType.BenefitPackage_4)
        {
            SharedDialogManager.Instance.ShowBenefitPackageDialog(4);
        }
    }
}
