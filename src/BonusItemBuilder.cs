/*
 * Spawns coins and obstacles along the "track002" path during the bonus run. On the first Update
 * that has both the path and the mover, it pre-fills the span from itemStartPercent to
 * itemReadyPercent in 0.001 steps. After that it builds at the mover's percentage plus 0.05 every
 * frame. A build call places a row only once the percentage passes nextSpawnPoint, using lane x
 * offsets precomputed in Awake or, in straight sections, a drifting center line. BuildBlock snaps
 * each item onto the track by raycast and skips spots that already hold a coin or block. OnEnable
 * resets the counters and the Ready state, so re-enabling the builder starts the layout over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusItemBuilder : MonoBehaviour {

    /// <summary>
    /// Set on every Awake, so the most recently awoken builder is the one referenced.
    /// </summary>
    public static BonusItemBuilder Instance;

    public LayerMask checkLayerMask;

    public BuilderState state = BuilderState.Ready;

    /// <summary>
    /// Prefab to spawn, plus an offset added to the snapped track point.
    /// </summary>
    [System.Serializable]
    public class BonusItem
    {
        public GameObject prefab;
        public float randomRot;
        public Vector3 offset;
    }

    public float roadWidth;
    public int roadCapacity;

    /// <summary>
    /// Lane index walked by BuildInPercent2. It is reset to the middle lane on enable.
    /// </summary>
    int coinPos = 0;

    /// <summary>
    /// xPos holds every lane from left to right. The two shuffle lists split the same x values by
    /// 1-based position: the even list holds lanes at 0-based odd indices, and the odd list holds
    /// those at even indices.
    /// </summary>
    List<float> xPos;
    List<float> xPosShuffleOdd;
    List<float> xPosShuffleEven;

    public int coinStartIndex;
    public int coinEndIndex;
    public int blockStartIndex;
    public int blockEndIndex;

    public float itemStartPercent;
    public float itemReadyPercent;
    public float itemEndPercent;

    public BonusItem[] blockItem;
    public BonusItem coinItem;

    public AnimationCurve itemSpawnIntervalCurve;

    public int coinInterval;
    public int blockInterval;

    public int evenShuffleInterval;

    /// <summary>
    /// Path percentage that the build percentage must pass before the next row spawns.
    /// </summary>
    float nextSpawnPoint = 0;
    int spawnIndex = 0;

    public AnimationCurve blockItemRandCurve;

    public AnimationCurve straighTypeCurve;

    public AnimationCurve straighAdderCurve;

    public AnimationCurve blockSpawnNumCurve;

    void Awake()
    {
        Instance = this;

        state = BuilderState.Ready;

        xPos = new List<float>();
        xPosShuffleOdd = new List<float>();
        xPosShuffleEven = new List<float>();

        // Lanes are evenly spaced across ±roadWidth. For example, roadWidth 3 and roadCapacity 4
        // give a step of 2 and lanes at -3, -1, 1 and 3.
        float laneX = -roadWidth;

        for (int i = 0; i < roadCapacity; i++)
        {
            xPos.Add(laneX);

            if ((i + 1) % 2 == 0)
            {
                xPosShuffleEven.Add(laneX);
            }
            else
            {
                xPosShuffleOdd.Add(laneX);
            }

            laneX += roadWidth * 2 / (roadCapacity - 1);

         }
    }

    Vector3[] pathArray;

    void Start()
    {
        // Update stays idle until both this path and the mover instance are available.
        pathArray = iTweenPath.GetPath("track002");

        pmc = PathMoveControl.Instance;
    }

    void OnEnable()
    {
        state = BuilderState.Ready;
        spawnIndex = 0;
        blockIndex = 0;
        // The first row falls one curve interval past itemStartPercent. The curve is evaluated at
        // that percent here, while later intervals use the current speed.
        coinPos = roadCapacity / 2;
        nextSpawnPoint = itemStartPercent + itemSpawnIntervalCurve.Evaluate(itemStartPercent);
    }

    void StartBuild()
    {
        // Pre-builds the stretch before the ready point at fine steps, so rows there exist before
        // the player arrives.
        for (float i = itemStartPercent; i < itemReadyPercent; i += 0.001f)
        {
            BuildInPercent(i);
        }
    }

    float nextSpawnBlockPercent = 0;
    float nextSpawnCoinPercent = 0;

    /// <summary>
    /// Row builder variant: a block goes in a random lane between blockStartIndex and
    /// blockEndIndex, then a coin goes either in a lane below it (when the coin count is even) or
    /// at least two lanes above it (when odd).
    /// </summary>
    void BuildInPercent3(float percent)
    {
        DCUtility.Shuffle<float>(xPosShuffleEven);
        DCUtility.Shuffle<float>(xPosShuffleOdd);

        if (percent > itemEndPercent || percent < itemStartPercent)
            return;

        if (percent > nextSpawnPoint)
        {
            nextSpawnPoint += itemSpawnIntervalCurve.Evaluate(GameData.speed);

            // This local blockIndex hides the field, which is why the coin counter below is
            // written this.blockIndex.
            int blockIndex = Random.Range(blockStartIndex, blockEndIndex + 1);

            if (spawnIndex % blockInterval == 0)
            {
                BuildBlock(percent, blockItem[Random.Range(0, blockItem.Length)], xPos[blockIndex]);
            }

            if (spawnIndex % coinInterval == 0)
            {
                if (this.blockIndex % 2 == 0)
                {
                    BuildBlock(percent, coinItem, xPos[Random.Range(0, blockIndex - 1)]);
                }
                else
                {
                    BuildBlock(percent, coinItem, xPos[Random.Range(blockIndex + 2, roadCapacity)]);
                }

                this.blockIndex++;
            }
        
            spawnIndex++;
        }
    }

    /// <summary>
    /// Row builder variant: coins go into lanes picked by index, and blocks go at a random x whose
    /// side alternates with blockIndex.
    /// </summary>
    void BuildInPercent2(float percent)
    {
        DCUtility.Shuffle<float>(xPosShuffleEven);
        DCUtility.Shuffle<float>(xPosShuffleOdd);

        if (percent > itemEndPercent || percent < itemStartPercent)
            return;

        if (percent > nextSpawnPoint)
        {
            nextSpawnPoint += itemSpawnIntervalCurve.Evaluate(GameData.speed);

            int type = Random.Range(0, 3);
            
            // coinPos bounces off either edge lane. Elsewhere, type 0 steps left, type 2 steps
            // right, and type 1 stays.
            if (coinPos == 0)
            {
                coinPos++;
            }
            else if (coinPos == roadCapacity - 1)
            {
                coinPos--;
            }
            else 
            {
                if (type == 0)
                    coinPos--;
                else if (type == 2)
                    coinPos++;
            }

            if (spawnIndex % coinInterval == 0)
            {

                int rand = Random.Range(coinStartIndex, coinEndIndex - coinStartIndex + 1);
                
                
                if ((spawnIndex % evenShuffleInterval == 0 && rand % 2 == 0) || (spawnIndex % evenShuffleInterval != 0 && rand % 2 != 0))
                {
                    rand = rand % (coinEndIndex - coinStartIndex + 1);
                }
                
                BuildBlock(percent, coinItem , xPos[rand + coinStartIndex]);
            }

            if (spawnIndex % blockInterval == 0)
            {
                // The block's x is a random distance up to roadWidth, on the left when blockIndex
                // is even and on the right when odd.
                BuildBlock(percent, blockItem[Random.Range(0, blockItem.Length)], Random.Range(0, roadWidth) * ((blockIndex % 2 == 0) ? -1 : 1));
                blockIndex++;
            }
        
            spawnIndex++;
        }
    }

    /// <summary>
    /// Counts coin rows in BuildInPercent, where even counts pick the lower half of the coin lanes
    /// and odd counts the upper half.
    /// </summary>
    int blockIndex = 0;

    /// <summary>
    /// Whether the previous row was built in a straight section, used to detect entering and
    /// leaving one.
    /// </summary>
    bool preStepIsStraigh = false;

    /// <summary>
    /// straighXPos is the x of the straight-section coin line, moved by straighAdder after each
    /// row.
    /// </summary>
    float straighXPos = 0;
    float straighAdder = 0;

    void BuildInPercent(float percent)
    {
        // The lists are reshuffled on every call, so each row draws block lanes in a fresh order.
        DCUtility.Shuffle<float>(xPosShuffleEven);
        DCUtility.Shuffle<float>(xPosShuffleOdd);

        if (percent > itemEndPercent || percent < itemStartPercent)
            return;

        int count = 0;

        if (percent > nextSpawnPoint)
        {
            // The straight-section test reads the curve at the mover's current percentage, not at
            // the build percentage 0.05 ahead.
            bool isStraigh = Mathf.Floor(straighTypeCurve.Evaluate(pmc.percentage)) > 0;

            // Leaving a straight section spends one spawn interval without placing anything, which
            // leaves a gap after the line.
            if (preStepIsStraigh && !isStraigh)
            {
                preStepIsStraigh = isStraigh;
                nextSpawnPoint += itemSpawnIntervalCurve.Evaluate(GameData.speed);
                return;
            }
            else if (isStraigh && !preStepIsStraigh)
            {
                // Entering a straight section recenters the line and picks a drift per row within
                // ± the adder curve's value.
                straighXPos = 0;
                straighAdder = Random.Range(-straighAdderCurve.Evaluate(pmc.percentage), straighAdderCurve.Evaluate(pmc.percentage));
            }

            preStepIsStraigh = isStraigh;

            if (spawnIndex % coinInterval == 0)
            {
                if (isStraigh)
                {
                    BuildBlock(percent, coinItem, straighXPos);
                }
                else
                {
                    // Coins alternate between the lower and upper half of the coin lanes, and the
                    // lane parity follows the even or odd row; the last coin lane steps down to
                    // change parity, as there is no lane above it.
                    int rand = Random.Range(coinStartIndex, coinStartIndex + (coinEndIndex - coinStartIndex + 1) / 2);

                    if (blockIndex % 2 != 0)
                    {
                        rand += (coinEndIndex - coinStartIndex + 1) / 2;
                    }

                    // Worked case with coinStartIndex 2 and coinEndIndex 7: the half is 3, so rand
                    // is 2–4 or, for odd rows, 5–7. On rows where spawnIndex is a multiple of
                    // evenShuffleInterval an even rand moves to odd, and on other rows an odd rand
                    // moves to even. A rand of 7 steps down to 6.
                    if ((spawnIndex % evenShuffleInterval == 0 && rand % 2 == 0))
                    {
                        rand += (rand < coinEndIndex ? 1 : -1);
                    }
                    else if ((spawnIndex % evenShuffleInterval != 0 && rand % 2 != 0))
                    {
                        rand += (rand < coinEndIndex ? 1 : -1);
                    }

                    BuildBlock(percent, coinItem, xPos[rand]);
                    blockIndex++;
                }
            }

            if (spawnIndex % blockInterval == 0)
            {
                // The curves set, by build percentage, how many blocks a row gets and how many
                // prefab kinds may be picked. The pick is capped at the last prefab.
                int blockSpawnNum = Mathf.CeilToInt(blockSpawnNumCurve.Evaluate(percent));

                int range = Mathf.CeilToInt(blockItemRandCurve.Evaluate(percent));

                // In straight sections, two blocks sit one unit either side of the coin line.
                if (isStraigh)
                {
                    BuildBlock(percent, blockItem[Mathf.Min(blockItem.Length - 1, Random.Range(0, range))], straighXPos - 1);
                    BuildBlock(percent, blockItem[Mathf.Min(blockItem.Length - 1, Random.Range(0, range))], straighXPos + 1);
                }
                else
                {
                    for (int i = 0; i < blockSpawnNum; i++)
                    {
                        // The count keeps running across blocks and wraps with modulo, so asking
                        // for more blocks than the list holds reuses lanes.
                        if (spawnIndex % evenShuffleInterval == 0)
                        {
                            BuildBlock(percent, blockItem[Mathf.Min(blockItem.Length - 1, Random.Range(0, range))], xPosShuffleEven[(count++) % xPosShuffleEven.Count]);

                        }
                        else
                        {
                            BuildBlock(percent, blockItem[Mathf.Min(blockItem.Length - 1, Random.Range(0, range))], xPosShuffleOdd[(count++) % xPosShuffleOdd.Count]);
                            
                        }
                    }
                }

                
            }

            
            spawnIndex++;

            // The line advances after every row, including non-straight ones. It is reset when the
            // next straight section begins.
            straighXPos += straighAdder;

            // Straight rows use a fixed 0.002 spacing, while other rows use the interval curve
            // evaluated at the current speed.
            if (!isStraigh)
            {
                nextSpawnPoint += itemSpawnIntervalCurve.Evaluate(GameData.speed);
            }
            else
            {
                nextSpawnPoint += 0.002f;
            }
        }
    }

    /// <summary>
    /// Casts down from 10 units above the path point for 100 units against checkLayerMask. The last
    /// Track hit sets the position and normal, and any Coin or Block hit cancels the spawn. Returns
    /// true when skipped and false when spawned. Without a Track hit the item stays at the raw path
    /// point plus offset.
    /// </summary>
    bool BuildBlock(float percent, BonusItem item, float xPos)
    {
        Vector3 setPos = iTween.PointOnPath(pathArray, percent) + new Vector3(xPos, 0, 0);

        RaycastHit[] hit = Physics.RaycastAll(setPos + Vector3.up * 10f, Vector3.down, 100f, checkLayerMask);

        Vector3 norm = Vector3.zero;
        bool checkOtherItem = false;

        for (int i = 0; i < hit.Length; i++)
        {

            RaycastHit h = hit[i];

            if (h.collider.tag == "Track")
            {
                setPos = h.point;
                norm = h.normal;
            }

            if (h.collider.tag == "Coin" || h.collider.tag == "Block")
            {
                checkOtherItem = true;
            }
        }

        if (checkOtherItem)
            return true;

        Transform block = PoolManagerUtility.Spawn(string.Empty, item.prefab, setPos + item.offset, Quaternion.identity, null);

        // Tilts the item so its up axis follows the track surface normal.
        block.rotation = Quaternion.FromToRotation(Vector3.up, norm);
        return checkOtherItem;
    }

    PathMoveControl pmc;

    void Update()
    {
        if (pathArray == null || pathArray.Length == 0)
            return;

        if (pmc == null)
            return;

        if (state == BuilderState.Ready)
        {
            StartBuild();
            state = BuilderState.Build;
        }

        // Building 0.05 ahead of the mover places rows before the player reaches them.
        BuildInPercent(pmc.percentage + 0.05f);
    }

    public enum BuilderState
    {
        Ready,
        Build
    }
}
