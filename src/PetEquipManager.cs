/*
 * Shows the currently selected pet as an EasyMotion2D animation. Start instantiates the pet
 * prefab, registers each pet's "Idle" clip under a per-id name, and equips the saved pet. Equip
 * plays the matching clip and raises the render queue of the renderer child so the pet draws above
 * the default queue; pet id 0 or below, or Unload, puts the queue back to 2000.
 */
using UnityEngine;
using EasyMotion2D;

public class PetEquipManager : MonoBehaviour 
{
    private const int RenderQueue = 3050;
    private const string IdleClipName = "Idle";

    #region static instance
    
    private static PetEquipManager _instance = null;
    
    public static PetEquipManager Instance
    {
        get 
        {
            if(_instance == null)
            {
                // Looked up by the name "Pet_Equipper" on first access and cached afterwards.
                _instance = GameObject.Find("Pet_Equipper").GetComponent<PetEquipManager>();
            }
            return _instance;
        }
    } 

    #endregion

    private RenderQueueSetting render_q;
    private GameObject petObj;
    private SpriteAnimation animComp;

    GameObject LoadAnimPrefab()
    {
        return Resources.Load<GameObject>("GUI/Prefabs/EasyMotion_Objects/EM_Pet");
    }

    void Start()
    {
        // The animation object has to exist before CheckRenderQ, which looks for the renderer
        // under petObj.
        CreateAnimObj();

        CheckRenderQ();

        Equip(Saver.Instance.GetSelectedPetID());
    }

    void CreateAnimObj()
    {
        petObj = Instantiate(LoadAnimPrefab()) as GameObject;
        petObj.name = "EM_Pet";
        petObj.transform.parent = transform;
        petObj.transform.localPosition = new Vector3(50, 60, 0);
        petObj.transform.localScale = Vector3.one;
        animComp = petObj.GetComponent<SpriteAnimation>();

        AnimationGroup[] groups = Resources.LoadAll<AnimationGroup>("AnimationGroup/Pet");
        foreach (var group in groups) {
            // Animation group assets are named with the pet id after the first underscore: a group
            // named "Pet_7" gives id 7, and a non-numeric second part makes int.Parse throw.
            var nameParts = group.name.Split('_');
            var id = int.Parse(nameParts[1]);
            foreach (var animation in group.mAnimationGroup) {
                if (animation.mAnimationName == IdleClipName) {
                    animComp.AddClip(animation.mAnimationClip,
                        makeAnimName(id, IdleClipName));
                }
            }
        }
    }

    string makeAnimName(int id, string clipName = "Idle")
    {
        // Builds clip keys such as id 7 giving "Pet_7Idle"; Equip has to produce the same key that
        // CreateAnimObj registered.
        return "Pet_" + id + clipName;
    }

    void CheckRenderQ()
    {
        if (render_q == null) {
            // The RenderQueueSetting goes on the child named "New Game Object"; it is added if
            // missing, and render_q stays null when that child is absent.
            var renderTran = petObj.transform.FindChild("New Game Object");
            if (renderTran != null) {
                render_q = renderTran.GetComponent<RenderQueueSetting>();
                if (render_q == null) {
                    render_q = renderTran.gameObject.AddComponent<RenderQueueSetting>();
                }
            }
        }
    }

    public void Equip(int petID)
    {
        CheckRenderQ();
        if (render_q) {
            if (petID <= 0) {
                // 2000 is also the value Unload uses, compared with 3050 for a visible pet.
                render_q.RenderQueue = 2000;
            } else {
                var animName = makeAnimName(petID, IdleClipName);
                // An id with no registered Idle clip leaves both the animation and the render
                // queue unchanged.
                if (animComp[animName] != null) {
                    animComp.Play(animName);
                    render_q.RenderQueue = RenderQueue;
                }
            }
        }
    }

    public void Unload(int pos = 0)
    {
        if (render_q) {
            render_q.RenderQueue = 2000;
        }
    }
}
