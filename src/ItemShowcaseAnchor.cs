/*
 * Shows one of six showcase slots at a time and spins the displayed object as the user drags.
 * TabSelect activates the chosen slot and records it in currentTab, which PopSelectEffect,
 * UpdateFlag and Update all read. FillObject stores the Transform returned for the filled slot in
 * rotAnchor, and Update rotates that Transform each frame. The touch handlers subscribed in
 * OnEnable turn drag deltas into target spin speeds. Update eases the applied speed toward those
 * targets, so the object slows smoothly after release. Vertical tilt applies only on tabs 1 and 2.
 */
using UnityEngine;

public class ItemShowcaseAnchor : MonoBehaviour
{
    public Transform bobsleighAnchor;
    public Transform lugeAnchor;
    public Transform skeletonAnchor;
    public Transform charAnchor;
    public Transform uniformAnchor;
    public Transform helmetAnchor;

    public GameObject selectEffect;
    
    public DCTab subLightTab;
    public Animator[] selectScaleAnim;

    /// <summary>
    /// Transform returned by the last FillObject call. It is null until then, and Update does
    /// nothing while it is null.
    /// </summary>
    private Transform rotAnchor;

    private Vector2 oldPos;
    /// <summary>
    /// Target speeds set by the touch handlers; the matching Lerp fields hold the speeds Update
    /// actually applies.
    /// </summary>
    private float spinObjectSpeed;
    private float spinSpeedLerp;

    private float spinObjectYSpeed;
    private float spinSpeedYLerp;

    public float spinSpeed = 10f;

    /// <summary>
    /// Indexes selectScaleAnim, so that array needs an entry for every tab that can be selected.
    /// </summary>
    private int currentTab = 0;

    void OnEnable()
    {
        // Hidden on every enable, before the TouchHandler check, so the effect starts off even
        // without touch input.
        selectEffect.SetActive(false);
        if(TouchHandler.Instance == null) return;

        TouchHandler.Instance.OnTouchBegin.OnAction += TouchBegin;
        TouchHandler.Instance.OnTouchMove.OnAction += TouchMove;
        TouchHandler.Instance.OnTouchEnd.OnAction += TouchEnd;
    }

    void OnDisable()
    {
        if(TouchHandler.Instance == null) return;
        
        // Mirrors the subscriptions in OnEnable so no handlers stay attached to the singleton
        // while this is disabled.
        TouchHandler.Instance.OnTouchBegin.OnAction -= TouchBegin;
        TouchHandler.Instance.OnTouchMove.OnAction -= TouchMove;
        TouchHandler.Instance.OnTouchEnd.OnAction -= TouchEnd;
    }

    public Transform GetShowcaseAnchor(int type)
    {
        // Maps types 0–5 to slots; any other value returns null. TabSelect, Clear and FillObject
        // use the result directly, so they need a type in that range.
        switch(type)
        {
            case 0:
            return bobsleighAnchor;

            case 1:
            return lugeAnchor;

            case 2:
            return skeletonAnchor;

            case 3:
            return charAnchor;

            case 4:
            return uniformAnchor;

            case 5:
            return helmetAnchor;
        }

        return null;
    }

    public void PopSelectEffect()
    {
        selectEffect.SetActive(true);
        selectScaleAnim[currentTab].Play("select", 0, 0);
    }

    public void TabSelect(int num)
    {
        currentTab = num;
        // Runs over exactly the six types handled by GetShowcaseAnchor.
        for(int ix = 0; ix < 6; ix++)
        {
            if(ix == num)
            {
                GetShowcaseAnchor(ix).gameObject.SetActive(true);
            }else
            {
                GetShowcaseAnchor(ix).gameObject.SetActive(false);
            }
        }

        subLightTab.TabSelect(num);
    }

    public void Clear(int num)
    {
        GetShowcaseAnchor(num).Clear();
    }

    public void FillObject(int num, GameObject prefabObj)
    {
        rotAnchor = GetShowcaseAnchor(num).FillObject(prefabObj);
        
        // Types 3, 4 and 5 look for a CharOutfit. Type 3 passes 0; types 4 and 5 both pass 1.
        if(num >= 3)
        {
            CharOutfit charOutfit = rotAnchor.GetComponent<CharOutfit>();
            if(charOutfit != null)
            {
                if(num == 3)
                {
                    charOutfit.UpdateOutfitInShop(0);
                }else
                {
                    charOutfit.UpdateOutfitInShop(1);
                }
            }
        }

        if(num == 5)
        {
            UpdateFlag();
        }
    }

    public void UpdateFlag()
    {
        // Returns early unless tab 5 is the current tab, so filling slot 5 while another tab is
        // selected leaves the flag as it was.
        if(currentTab != 5)
        {
            return;
        }

        Transform helmet = rotAnchor.GetChild(0);
        if(helmet != null)
        {
            Transform flag = helmet.Find("flag");
            if(flag != null)
            {
                // Loads the material at "mat/mat-" followed by the nation flag code from settings
                // and sets it as the flag renderer's shared material.
                flag.GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>(string.Format("mat/mat-{0}", SettingData.Instance.nationFlagCode));
            }
        }
    }

    void TouchBegin(Vector2 pos)
    {
        oldPos = pos;
    }

    void TouchMove(Vector2 pos)
    {
        // The drag delta becomes a target speed. For example, a 3-unit leftward move (oldPos.x −
        // pos.x = 3) with spinSpeed 10 gives a target of 30 per frame.
        spinObjectSpeed = (oldPos.x - pos.x)*spinSpeed;
        spinObjectYSpeed = (oldPos.y - pos.y)*spinSpeed;

        // Moving oldPos forward means the next move measures only the latest step, not the total
        // drag.
        oldPos = pos;
    }

    void TouchEnd(Vector2 pos)
    {
        // Release zeroes only the targets; Update then eases the applied speeds down to a stop.
        spinObjectSpeed = 0f;
        spinObjectYSpeed = 0f;
    }

    void Update() 
    {
        if (rotAnchor == null)
        {
            return;
        }

        // The lerp factor is smoothDeltaTime × 10. At about 60 fps that is roughly 0.17 of the
        // remaining gap per frame. At frame rates below 10 fps the factor exceeds 1, and
        // Mathf.Lerp clamps it, so the speed snaps straight to the target.
        spinSpeedLerp = Mathf.Lerp(spinSpeedLerp,spinObjectSpeed,Time.smoothDeltaTime * 10);
        
        if(currentTab == 1 || currentTab == 2)
        {
            spinSpeedYLerp = Mathf.Lerp(spinSpeedYLerp,spinObjectYSpeed,Time.smoothDeltaTime * 10);
        }else
        {
            // On all other tabs, vertical tilt is cut to zero at once rather than eased.
            spinSpeedYLerp = 0f;
        }

        // The spin speeds are applied as per-frame Euler degrees. The negated vertical speed makes
        // a downward drag (positive oldPos.y − pos.y) rotate negatively around x.
        rotAnchor.Rotate(new Vector3(-spinSpeedYLerp, spinSpeedLerp,0));
    }
}
