/*
 * Dresses a character model and drives its runtime animation extras. UpdateOutfit and
 * UpdateOutfitInShop select a head attachment tab by mode, set the uniform material, and fill the
 * helmet slot with a prefab whose "flag" child gets a nation-flag material loaded from Resources.
 * The My* helpers choose between replay data and the local user's equipment. OnAnimatorIK eases
 * hand IK toward the sled anchors chosen by GetIKGoal, with IKAttach and IKDetach setting the
 * target weight, and steers a head-direction float from the input axes. Awake must run before
 * HeadDirStart, because HeadDirStart uses the cached Animator without a null check.
 */
using UnityEngine;



// 캐릭터 아웃핏을 위한 스크립트

public class CharOutfit : MonoBehaviour {
    /// <summary>
    /// Animator for facial clips, separate from the body Animator cached in Awake; FaceAnim plays
    /// on its layer 0.
    /// </summary>
    public Animator faceAnimator;
    public Renderer uniformRenderer;
    /// <summary>
    /// Its tab index follows charMode, and the tab object at that index hosts the helmet that
    /// FillObject fills.
    /// </summary>
    public DCTab headAttachTab;
    public DCTab headTypeTab;
    /// <summary>
    /// Maps the halved, smoothed steering sum onto the "dir" parameter; see OnAnimatorIK.
    /// </summary>
    public AnimationCurve headDirAnimCurve;

    /// <summary>
    /// ikActive sets the target (1 or 0) that ikWeight eases toward on each IK pass; ikWeight
    /// starts at 0, so IK fades in.
    /// </summary>
    private bool ikActive = false;
    private float ikWeight = 0;
    public Transform vrCamMountAnchor;

    /// <summary>
    /// Set by GetIKGoal; while a goal is null, OnAnimatorIK leaves that hand's IK settings alone.
    /// </summary>
    private Transform rightHandIKGoal;
    private Transform leftHandIKGoal;
    private Animator charAnim;

    float headDirLerp = 0f;
    /// <summary>
    /// Hash of the "dir" parameter, computed once so OnAnimatorIK avoids a string lookup every
    /// frame.
    /// </summary>
    int dirHash;

    void Awake() 
    {
        charAnim = GetComponent<Animator>();
        dirHash = Animator.StringToHash("dir");
        // charAnim is assigned just above, so this zeroes head layer 1 at start; the layer stays
        // silent until HeadDirStart.
        HeadDirStop();
    }

	public void FaceAnim (string animName) 
    {
        // Layer 0 at normalized time 0 restarts the clip even if it is already playing.
        faceAnimator.Play(animName, 0, 0);
	}

    /// <summary>
    /// Shop preview. Mode 0 shows the equipped uniform. Mode 1 shows the uniform picked in the shop
    /// plus a helmet: the selected item if it is a helmet, else the equipped one. Other modes only
    /// switch tabs.
    /// </summary>
    public void UpdateOutfitInShop(int charMode = 0)
    {
        headAttachTab.TabSelect(charMode);

        if (headTypeTab != null)
        {
            // Unlike UpdateOutfit, the shop always shows head type 0.
            headTypeTab.TabSelect(0);
        }

        switch (charMode)
        {
            case 0:
                ItemUniformStatic userUniformItem = MyUniform();
                uniformRenderer.sharedMaterial = userUniformItem.uniformMat;
                break;
            case 1:
                ItemUniformStatic unif = GameData.selectedUniform as ItemUniformStatic;
                uniformRenderer.sharedMaterial = unif.uniformMat;
                
                Transform helmetTransform;
                if(GameData.selectedItem != null && GameData.selectedItem.itemType == DCItemType.Helmet )
                {
                    helmetTransform = headAttachTab.GetTabObject(1).transform.FillObject(((GameData.selectedItem as ItemHelmetStatic)).showcasePrefabToAttach).transform;
                }
                else
                    helmetTransform = headAttachTab.GetTabObject(1).transform.FillObject(((DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Helmet) as ItemHelmetStatic)).showcasePrefabToAttach).transform;
                         

                // The helmet prefab needs a child named "flag" with a Renderer. A code X loads
                // "mat/mat-X". Here the flag always comes from settings, not from the replay-aware
                // MyFlagCode.
                helmetTransform.Find("flag").GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>(string.Format("mat/mat-{0}", SettingData.Instance.nationFlagCode));
                break;
        }        
    }

    /// <summary>
    /// In replay mode this reads slot 4 from GameData instead of the local user's equipment.
    /// </summary>
    ItemUniformStatic MyUniform() 
    {
        ItemUniformStatic result;
        if (GameData.isReplayMode == true) {
            result = GameData.GetEquippedItemStaticOf(4, DCItemType.Uniform) as ItemUniformStatic;
        } else {
            result = DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Uniform) as ItemUniformStatic;
        }
        return result;
    }

    ItemHelmetStatic MyHelmet()
    {
        ItemHelmetStatic result;
        // Same replay-or-local choice as MyUniform.
        if (GameData.isReplayMode == true)
        {
            result = GameData.GetEquippedItemStaticOf(4, DCItemType.Helmet) as ItemHelmetStatic;
        } else {
            result = DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Helmet) as ItemHelmetStatic;
        }

        // 헬멧이 아무것도 없을때 기본 Item01을 적용한다.
        if (result == null)
        {
            result = ItemStatic.dict["h-Item01"] as ItemHelmetStatic;
        }

        return result;

    }

    /// <summary>
    /// Follows the same replay-or-local choice, so replays show slot 4's flag.
    /// </summary>
    string MyFlagCode() 
    {
        string result;

        if (GameData.isReplayMode == true) {
            result = GameData.GetFlagCode(4);
        } else {
            result = SettingData.Instance.nationFlagCode;
        }

        return result;
    }

    /// <summary>
    /// In-game outfit. Example: charMode 2 selects head tab 2 and head type 0, sets the
    /// replay-aware uniform, and fills tab object 2 with the helmet's playable prefab and flag.
    /// charMode 4 selects head type 1 and gets no helmet. charMode 0 only sets the uniform.
    /// </summary>
    public void UpdateOutfit(int charMode = 0)
    {
        headAttachTab.TabSelect(charMode);

        if (headTypeTab != null)
        {
            headTypeTab.TabSelect(charMode == 4 ? 1 : 0);
        }
        
        // 유니폼 설정        
        ItemUniformStatic uniformItem = MyUniform();

        uniformRenderer.sharedMaterial = uniformItem.uniformMat;

        // Only modes 1 to 3 receive a helmet here.
        if (charMode > 0 && charMode < 4)
        {
            Transform helmetTransform = headAttachTab.GetTabObject(charMode).transform.FillObject(MyHelmet().GetPlayablePrefab()).transform;
            helmetTransform.Find("flag").GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>(string.Format("mat/mat-{0}", MyFlagCode()));
        }
    }

    /// <summary>
    /// Takes its data explicitly. Every charMode above 0, including 4, gets a helmet, and the head
    /// type is always 0.
    /// </summary>
    public void UpdateOutfit(int charMode, ItemUniformStatic uData, ItemHelmetStatic hData, string flagCode)
    {
        headAttachTab.TabSelect(charMode);

        if (headTypeTab != null)
        {
            headTypeTab.TabSelect(0);
        }

        uniformRenderer.sharedMaterial = uData.uniformMat;

        if (charMode > 0)
        {
            Transform helmetTransform = headAttachTab.GetTabObject(charMode).transform.FillObject(hData.GetPlayablePrefab()).transform;
            helmetTransform.Find("flag").GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>(string.Format("mat/mat-{0}", flagCode));
        }
    }

    /// <summary>
    /// Passes the pelvis bone, found by its path under this transform, to SledOutfit.AttachTo;
    /// DetachSled passes null instead.
    /// </summary>
    public void AttachSledToBip()
    {
        if (SledOutfit.Instance != null)
        {
            SledOutfit.Instance.AttachTo(transform.Find("Bip001/Bip001 Pelvis"));

       }
    }

    public void DetachSled()
    {
        if (SledOutfit.Instance != null)
        {
            SledOutfit.Instance.AttachTo(null);
        }
    }

    /// <summary>
    /// Sets only the target; OnAnimatorIK blends the weight over the following frames.
    /// </summary>
    public void IKAttach()
    {
        ikActive = true;
    }

    public void IKDetach()
    {
        ikActive = false;
    }

    public void GoAnim()
    {
        // Sends "GO" to SubGameControl's state machine.
        SubGameControl.Instance.fsm.SendEvent("GO");
    }

    /// <summary>
    /// index picks an anchor pair. Example: with two right-hand anchors, index 1 picks the second,
    /// and index 2 gives null because 2 - 1 &gt;= 2 is false.
    /// </summary>
    public void GetIKGoal(int index)
    {

        if (SledOutfit.Instance == null) 
        {
            return;
        }

        rightHandIKGoal = SledOutfit.Instance.rightHandObj.Length - 1 >= index ? SledOutfit.Instance.rightHandObj[index] : null;
        leftHandIKGoal = SledOutfit.Instance.leftHandObj.Length - 1 >= index ? SledOutfit.Instance.leftHandObj[index] : null;
    }

    /// <summary>
    /// Unity calls this during the Animator's IK pass, for layers that have IK Pass enabled.
    /// </summary>
    void OnAnimatorIK()
    {
        if (charAnim == null) {
            return;
        }

        if (ikActive)
        {
            // The easing depends on frame rate. At 60 fps, t is about 0.17, so from 0 the weight
            // reaches about 0.17 after one frame. Fading out uses rate 20, about twice as fast.
            ikWeight = Mathf.Lerp(ikWeight, 1f, Time.deltaTime * 10f);
        }
        else
        {
            ikWeight = Mathf.Lerp(ikWeight, 0f, Time.deltaTime * 20f);
        }

        if (rightHandIKGoal != null)
        {
            charAnim.SetIKPositionWeight(AvatarIKGoal.RightHand, ikWeight);
            // Rotation follows at 70% of the position weight, so the wrist keeps part of the
            // animated pose.
            charAnim.SetIKRotationWeight(AvatarIKGoal.RightHand, ikWeight * 0.7f);
            charAnim.SetIKPosition(AvatarIKGoal.RightHand, rightHandIKGoal.position);
            charAnim.SetIKRotation(AvatarIKGoal.RightHand, rightHandIKGoal.rotation);
        }

        if (leftHandIKGoal != null)
        {
            charAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, ikWeight);
            charAnim.SetIKRotationWeight(AvatarIKGoal.LeftHand, ikWeight * 0.7f);
            charAnim.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIKGoal.position);
            charAnim.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIKGoal.rotation);
        }

        // Smooths the summed axes. Halving before Evaluate maps a target sum of 2 (both axes at 1)
        // to curve time 1.
        headDirLerp = Mathf.Lerp(headDirLerp, GameData.controlAxis + GameData.horAxis, Time.deltaTime * 10f);
        charAnim.SetFloat(dirHash, headDirAnimCurve.Evaluate(headDirLerp / 2f));
    }

    public void HeadDirStop()
    {
        if (charAnim != null) 
        {
            // Layer 1 is the head layer that HeadDirStart plays into.
            charAnim.SetLayerWeight(1, 0f);
        }
    }

    /// <summary>
    /// Game modes other than the three listed raise the layer weight without playing a clip.
    /// </summary>
    public void HeadDirStart() 
    {
        charAnim.SetLayerWeight(1, 1f);

        switch (GameData.selectedGameMode)
        {
            case DCGameMode.Bobsleigh:
                charAnim.Play("b-head", 1, 0);
                break;
            case DCGameMode.Luge:
                charAnim.Play("l-head", 1, 0);
                break;
            case DCGameMode.Skeleton:
                charAnim.Play("s-head", 1, 0);
            break;
        }

    }

    /// <summary>
    /// Starts false, so the first call plays footstep2; after that the two sounds alternate.
    /// </summary>
    bool isFootstepOdd = false;
    public void SoundFootstep() 
    {
        DCUtility.soundPopAtOrigin(isFootstepOdd ? "footstep1" : "footstep2");
        isFootstepOdd = !isFootstepOdd;
    }

    public void SoundHandstep() 
    {
        DCUtility.soundPopAtOrigin("handstep");
    }

    public void SoundBoading() 
    {
        DCUtility.soundPopAtOrigin("boading");
    }
    
}
