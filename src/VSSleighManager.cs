/*
 * Builds an opponent's sled display for vsPlayerID and itemType. UpdateOutfit fills the model
 * anchor with the equipped sled prefab, then SetPlayer spawns one rider, or two for Bobsleigh. The
 * riders are dressed with the equipped uniform, helmet and flag code, parented under
 * playerPosition and posed. ShowLevel switches between the head object alone (0) and the sled plus
 * riders with HideObj (1) or UnHideObj (2) applied. UpdateOutfit must run before ShowLevel 1 or 2,
 * because those use the script and Animator references it stores.
 */
using UnityEngine;

public class VSSleighManager : MonoBehaviour {

    public int vsPlayerID = 0;
    public GameObject modelAnchorObj;
    public GameObject headObj;
    public DCItemType itemType;


    private HideMeshModel modelScr;
    private Animator modelAnim;
    public Transform[] playerPosition;
    private HideMeshModel charScr1;
    private HideMeshModel charScr2;
    private Animator charAnim1;
    private Animator charAnim2;
    private bool charAnimIsActive;


    void Start () {
	
	}
	
    void Update()
    {

    }


    public void UpdateOutfit()
    {
        var staticData = CharacterHandler.Instance.GetEquippedItemStaticOf(vsPlayerID, itemType);


        // The returned transform is the sled instance whose HideMeshModel, and for Bobsleigh its
        // Animator, are kept for ShowLevel.
        Transform sledModel = modelAnchorObj.transform.FillObject(staticData.playablePrefab);

        // Only a Bobsleigh sled has its Animator fetched, so modelAnim stays unset for Luge and
        // Skeleton; ShowLevel touches it only in the Bobsleigh branch.
        if (itemType == DCItemType.Bobsleigh)
        {
            modelAnim = sledModel.GetComponent<Animator>();
            modelAnim.Play("start");
        }

        modelScr = sledModel.GetComponent<HideMeshModel>();

        SetPlayer();
    }

    public void GameOn ()
    {
    }

    void SetPlayer()
    {
        var staticData = CharacterHandler.Instance.GetEquippedItemStaticOf(vsPlayerID, DCItemType.Player);


        GameObject rider1 = Instantiate(staticData.playablePrefab);
        charScr1 = rider1.GetComponent<HideMeshModel>();

        var uniformStaticData = CharacterHandler.Instance.GetEquippedItemStaticOf(vsPlayerID, DCItemType.Uniform) as ItemUniformStatic;
        var helmetStaticData = CharacterHandler.Instance.GetEquippedItemStaticOf(vsPlayerID, DCItemType.Helmet) as ItemHelmetStatic;

        string countryCode = CharacterHandler.Instance.GetPlayerFlagCode(vsPlayerID);

        // The first rider's outfit takes the selected game mode plus one as its first argument,
        // while the second rider below passes 1.
        rider1.GetComponent<CharOutfit>().UpdateOutfit((int)GameData.selectedGameMode + 1, uniformStaticData, helmetStaticData, countryCode);

     
        rider1.transform.SetParent(playerPosition[0]);
        rider1.transform.Reset();

        charAnim1 = rider1.GetComponent<Animator>();
       
        // Each type plays its fixed seated pose; other item types keep the single rider without a
        // pose.
        switch (itemType)
        {
            case DCItemType.Bobsleigh:
                // The second rider reuses the player prefab and the same uniform, helmet and flag,
                // under playerPosition[1].
                GameObject rider2 = Instantiate(staticData.playablePrefab);
                charScr2 = rider2.GetComponent<HideMeshModel>();

                rider2.GetComponent<CharOutfit>().UpdateOutfit(1, uniformStaticData, helmetStaticData, countryCode);

          
                rider2.transform.SetParent(playerPosition[1]);
                rider2.transform.Reset();

                charAnim2 = rider2.GetComponent<Animator>();

                charAnim1.Play("bob-onFix-1");
                charAnim2.Play("bob-onFix-2");
                break;
            case DCItemType.Luge:
                charAnim1.Play("l-onFix");
                break;
            case DCItemType.Skeleton:
                charAnim1.Play("s-onFix");
                break;
        }
    }

    public void ShowLevel(int lev)
    {
        // Level 0 shows only headObj and hides the sled and rider positions; values other than 0,
        // 1 and 2 change nothing.
        switch (lev)
        {
            case 0:
                headObj.SetActive(true);
                modelAnchorObj.SetActive(false);
                playerPosition[0].gameObject.SetActive(false);
                if (itemType == DCItemType.Bobsleigh)
                {
                    playerPosition[1].gameObject.SetActive(false);
                }
                break;
            case 1:
                headObj.SetActive(false);
                modelAnchorObj.SetActive(true);
                playerPosition[0].gameObject.SetActive(true);
                modelScr.HideObj();
                charScr1.HideObj();

                if (itemType == DCItemType.Bobsleigh)
                {
                    playerPosition[1].gameObject.SetActive(true);
                    charScr2.HideObj();

                    // The sled's start clip replays on every call at levels 1 and 2.
                    modelAnim.Play("start");
                    // charAnimIsActive is never cleared, so the boarding clips play from time 0
                    // only on the first call that reaches level 1 or 2.
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("b-on-1", 0, 0f);
                        charAnim2.Play("b-on-2", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                else if (itemType == DCItemType.Luge)
                {
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("l-on", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                else if (itemType == DCItemType.Skeleton)
                {
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("s-on", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                break;
            case 2:
                // Same as level 1 except the models get UnHideObj instead of HideObj.
                headObj.SetActive(false);
                modelAnchorObj.SetActive(true);
                playerPosition[0].gameObject.SetActive(true);
                modelScr.UnHideObj();
                charScr1.UnHideObj();
                if (itemType == DCItemType.Bobsleigh)
                {
                    playerPosition[1].gameObject.SetActive(true);
                    charScr2.UnHideObj();

                    modelAnim.Play("start");
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("b-on-1", 0, 0f);
                        charAnim2.Play("b-on-2", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                else if (itemType == DCItemType.Luge)
                {
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("l-on", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                else if (itemType == DCItemType.Skeleton)
                {
                    if (charAnimIsActive == false)
                    {
                        charAnim1.Play("s-on", 0, 0f);
                        charAnimIsActive = true;
                    }
                }
                break;
        }
    }

}
