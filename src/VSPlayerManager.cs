using UnityEngine;

/// <summary>
/// Moves one rival sled along the shared iTween path, either by its own speed model or by replaying
/// recorded samples. Raycasts then set the visible sled on the ice.
/// </summary>
public class VSPlayerManager : MonoBehaviour
{
    public enum RunState
    {
        Ready, Push, Run, Goal
    }

    public enum PlayType
    {
        player, npc, replay
    }

    public int vsPlayerID;

    //나와 같은 기본 객체
    [HideInNormalInspector]
    public Transform sledObj;
    private Transform sledAnchor;
    /// <summary>
    /// Look-ahead step in path percentage, one thousandth of the path.
    /// </summary>
    private const float deltaValue = 0.001f;

    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// The ground raycast hits only layer 10.
    /// </summary>
    private int layerMask = (1 << 10);

    [HideInNormalInspector]
    public Transform bodyAnchor;
    public LoockAtTarget[] dirTarget;
    private Transform tf;

    //Step 게임을 이끌어나가는 기능들 레이스, 스타트 등
    public RunState state;
    //게임 시작. start 이후는 replay중 player 중 선택해서 리턴
    public PlayType playType;
    //Replay용
    public System.Collections.Generic.List<RecordEntity> recordDataList;

    /// <summary>
    /// 구간타임 측정
    /// </summary>
    public float[] phaseTime;
    private int phaseIndex;

    private Vector3[] pathArray;
    public float maxSpeed;
    public float currentSpeed;
    public float acceleration;
    public float maxSpeedBackup;

    //위치
    private float pathLength;

    [HideInInspector]
    public float percentage;
    private float PathOnePercent;    //실경로상의 0.001점간 거리
    private float RealOnePercent;    //준 0.001점간의 거리
    private float Distortion;
    private float RealPercentToMove;    //이동값  = (현재 스피드 * 경과 시간 / 실제 경로의 길이)

    private Vector3 indexVec;
    private float index1;
    private float index2;
    private float index3;

    //이것이 코너 판정에 따라서 전체 선을 밀어 붙이는 값이다.
    private float force;
    //1-left 2-right
    private int dirType;

    //템포 체크
    private bool isPlay;

    private float indexX;
    private float indexY;
    private Quaternion rot1;
    private Quaternion rot2;
    private int indexInt1;
    private int indexInt2;

    ///Effect
    public float disMainMode;
    public int stateLevel;
    private VSSleighManager vssManager;

    /// <summary>
    /// 이 기능 매개 변수의 input받지 않으며 Default, value의 설정으로 기본 initialising.
    /// </summary>
    private void OnEnable()
    {
        // Split times are reset on every enable, so a reused rival starts with 32 empty slots and
        // phaseIndex 0.
        phaseTime = new float[32];
        for (int i = 0; i < phaseTime.Length; ++i)
            phaseTime[i] = 0;
        phaseIndex = 0;
        state = RunState.Ready;
    }

    /// <summary>
    /// Reset 0기록 및 설정
    /// </summary>
    private void Awake()
    {
        tf = GetComponent<Transform>();
        pathArray = iTweenPath.GetPath("track002");

        //뼈대 기본 설정
        //런타임에서 해당 메쉬를 동적으로 생성하고 이 부분의 body와 sleigh에 대한 내용을 갱신
        bodyAnchor = transform.Find("bodyAnchor");
        //sledObj 생성은 여기서 해줍니다.
        switch (GameData.selectedGameMode)
        {
            // Any mode other than Luge or Skeleton gets the bobsleigh prefab.
            case DCGameMode.Luge:
                sledObj = Instantiate(PrefabProvider.Instance.GetPrefabObject("lugeControl-vs")).transform;
                break;
            case DCGameMode.Skeleton:
                sledObj = Instantiate(PrefabProvider.Instance.GetPrefabObject("skeletonControl-vs")).transform;
                break;
            default:
                sledObj = Instantiate(PrefabProvider.Instance.GetPrefabObject("bobsleighControl-vs")).transform;
                break;
        }
        // The prefab needs a child named "Anchor"; LateUpdate rotates it.
        sledAnchor = sledObj.Find("Anchor");

        ////////////////
        isPlay = false;
        bodyAnchor.localEulerAngles = Vector3.zero;
        pathLength = iTween.PathLength(pathArray);
        // Length of one 0.001 step if the path were evenly spaced. For example, a 2000 m path
        // gives 2 m.
        RealOnePercent = pathLength * deltaValue;
        ////////////////////////
        sledObj.gameObject.SetActive(true);

        // Moves the sled 100 units up. It stays there until LateUpdate sets it on a ground hit.
        sledObj.Translate(Vector3.up * 100.0f);

        //vsSleighManager setting
        vssManager = sledObj.GetComponent<VSSleighManager>();
        // vsPlayerID must be set before Awake, because it is copied here only once.
        vssManager.vsPlayerID = vsPlayerID;
    }

    private void LateUpdate()
    {
        if (Time.timeScale == 0) return;

        if (!isPlay)
            return;

        if (playType == PlayType.replay)
        {
            if (recordDataList == null)
                return;
            //위치값 results에 나온 실제 기록에서 로드해서 그대로 표현
            // The player's replay clock, so the replay controls move the rivals too.
            index1 = PathMoveControl.Instance.recordCount;
            // Records are sampled every 0.02 s. At 1.03 s elapsed, index2 is 51.5, so samples 51
            // and 52 are blended half and half.
            index2 = index1 / 0.02f;
            indexInt1 = Mathf.FloorToInt(index2);
            indexInt2 = Mathf.CeilToInt(index2);
            index3 = index2 - indexInt1;
            // The replay ends on the last sample when the next one lies past the end of the recording.
            if (indexInt2 >= recordDataList.Count)
            {
                isPlay = false;
                indexInt1 = indexInt2 = recordDataList.Count - 1;
            }
            percentage = Mathf.Lerp(recordDataList[indexInt1].position, recordDataList[indexInt2].position, index3);
            //센터에 있는녀석
            iTween.PutOnPath(tf, pathArray, percentage);
            // Facing the point 0.001 ahead gives the heading; the next line drops pitch and roll.
            tf.LookAt(iTween.PointOnPath(pathArray, CalcOverValue(percentage)));
            tf.eulerAngles = new Vector3(0, tf.eulerAngles.y, 0);
            rot1 = Quaternion.identity;
            rot1.eulerAngles = new Vector3(0, 0, recordDataList[indexInt1].angle);
            rot2 = Quaternion.identity;
            rot2.eulerAngles = new Vector3(0, 0, recordDataList[indexInt2].angle);
            bodyAnchor.localRotation = Quaternion.Lerp(rot1, rot2, index3);
        }
        else
        {
            ///위치값 갱신
            CalcPrepoint();
            //센터에 있는녀석
            iTween.PutOnPath(tf, pathArray, percentage);
            tf.LookAt(iTween.PointOnPath(pathArray, CalcOverValue(percentage)));

            // On straights (dirType 0) the body lean eases back upright, and the ease is faster at
            // higher speed.
            if (dirType == 0)
            {
                //본래 있어야 하는 swing방향에 맞게
                bodyAnchor.localRotation = Quaternion.Lerp(bodyAnchor.localRotation, Quaternion.identity, Time.deltaTime * currentSpeed * 0.07f);
            }
            else
            {
                switch (dirType)
                {
                    // Lean is 3.5 degrees per unit of speed, capped at 80. Left is a negative
                    // roll, right a positive one. At speed 20 the target is 70 degrees.
                    case 1: force = Mathf.Clamp(-currentSpeed * 3.5f, -80f, 0f); break;
                    case 2: force = Mathf.Clamp(currentSpeed * 3.5f, 0f, 80f); break;
                }
                rot1 = Quaternion.identity;
                rot1.eulerAngles = new Vector3(0, 0, force);
                bodyAnchor.localRotation = Quaternion.Lerp(bodyAnchor.localRotation, rot1, Time.deltaTime * currentSpeed * 0.1f);
            }

            // Speed is clamped to 0..maxSpeed, so the negative acceleration set at the goal brings
            // the sled to a stop, not into reverse.
            currentSpeed = Mathf.Clamp(currentSpeed + acceleration * Time.deltaTime, 0, maxSpeed);
        }

        //위치 적용 (그 위에는 기본 오브젝트 움직임) anchor -> body -> upper body 트리로
        ray = new Ray(bodyAnchor.position, -bodyAnchor.up);
        // The ray runs down from the body anchor for up to 5 units. Without a hit the sled keeps
        // its last position.
        if (Physics.Raycast(ray, out hit, 5f, layerMask))
        {
            sledObj.position = hit.point;
            sledObj.eulerAngles = new Vector3(0, bodyAnchor.eulerAngles.y, 0);

            // Tilt is skipped when the two side probe points coincide, because the angle would be
            // undefined.
            if (Vector3.Distance(dirTarget[2].hit.point, dirTarget[3].hit.point) <= 0)
            {
                return;
            }
            indexVec = dirTarget[3].hit.point - dirTarget[2].hit.point;
            index1 = Vector3.Angle(Vector3.up, indexVec);
            index2 = Vector3.Angle(sledObj.right, indexVec);
            // Vector3.Angle has no sign, so the angle to world up picks the sign of the roll.
            indexX = index1 > 90 ? -index2 : index2;
            sledObj.eulerAngles = new Vector3(0, bodyAnchor.eulerAngles.y, indexX);

            indexVec = dirTarget[0].hit.point - dirTarget[1].hit.point;
            index1 = Vector3.Angle(Vector3.up, indexVec);
            index2 = Vector3.Angle(sledObj.forward, indexVec);
            indexY = index1 > 90 ? index2 : -index2;
            rot2 = Quaternion.identity;
            rot2.eulerAngles = new Vector3(indexY, -indexX * 0.03f, 0);
            sledAnchor.localRotation = rot2;

            // Height is the smallest of three values: each pair of probe averages scaled by sin 45
            // or sin 80, and the centre hit distance. The sled is set that far along the ray.
            index1 = ((dirTarget[0].hit.distance + dirTarget[1].hit.distance) * 0.5f) * Mathf.Sin(Mathf.PI / 4);
            index2 = ((dirTarget[2].hit.distance + dirTarget[3].hit.distance) * 0.5f) * Mathf.Sin(80 * Mathf.Deg2Rad);
            if (index1 > index2)
                index1 = index2;
            if (hit.distance < index1)
                index1 = hit.distance;

            sledObj.position = ray.GetPoint(index1);
        }

        ///게임상의 경로가 해당 범위에 들어서는 순간 Goal로 이행
        if (percentage >= TrackSpecControl.Instance.trackEndPtg
            && acceleration > 0)
        {
            // The acceleration > 0 check stops this from firing again every frame, because
            // GameGoal sets acceleration to -5.
            GameGoal();
        }

        //Effect
        disMainMode = Vector3.Distance(tf.position, PathMoveControl.Instance.tf.position);
        if (state != RunState.Push)
        {
            if (disMainMode < 2.3f)
            {
                if (stateLevel != 1)
                {
                    stateLevel = 1;
                    vssManager.ShowLevel(stateLevel);
                }
            }
            else
            {
                if (stateLevel != 2)
                {
                    stateLevel = 2;
                    vssManager.ShowLevel(stateLevel);
                }
            }
        }
        else
        {
            if (stateLevel != 0)
            {
                stateLevel = 0;
                vssManager.ShowLevel(stateLevel);
            }
        }
    }

    /// <summary>
    /// 코너 icl 채크
    /// </summary>
    /// <param name="other">Other.</param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("CornerLeft"))
        {
            dirType = 1;
        }
        else if (other.tag.Equals("CornerRight"))
        {
            dirType = 2;
        }
        else if (other.tag.Equals("CornerEnd"))
        {
            // Each split is measured from GameData.startTime when a corner ends.
            phaseTime[phaseIndex] = Time.time - GameData.startTime;
            phaseIndex++;
            dirType = 0;
            // After each corner the top speed is rolled again as the base minus an integer from 0
            // to 7, because integer Random.Range excludes the upper bound.
            maxSpeed = maxSpeedBackup - Random.Range(0, 8);
        }
    }

    public void GameOn()
    {
        vssManager.GameOn();
        state = RunState.Run;
    }

    /// <summary>
    /// 게임의 시작 이전 CDown.
    /// </summary>
    public void GameGo()
    {
        //push odn
        state = RunState.Push;

        if (playType == PlayType.replay)
        {
            recordDataList =
            DataClass.Instance.LoadPlayData(GameData.selectedRecordOrder, vsPlayerID);
        }

        //loop on
        isPlay = true;
    }

    public void GameGoal()
    {
        state = RunState.Goal;
        acceleration = -5;
        SubGameControl.Instance.VSPlayerGameGoal(vsPlayerID);
    }

    public void GameEnd()
    {
        //scene이 바뀔때
        isPlay = false;
    }

    /// <summary>
    /// 사용자 정보를 대기 상태로 마치 start intro 타이틀을 시연하는 것이 바로 아래(위의 경로 체크 참고)
    /// </summary>
    public void InitSetting()
    {
        //PathPoint update
        percentage = TrackSpecControl.Instance.trackReadyPtg;

        vssManager.UpdateOutfit();

        if (MapTrackerControl.Instance != null)
            MapTrackerControl.Instance.SetSledObj(sledObj);
    }

    /// <summary>
    /// real start point를 따라서 대기
    /// </summary>
    public void Ready()
    {
        stateLevel = 0;
        vssManager.ShowLevel(0);
        state = RunState.Ready;
    }

    /// <summary>
    /// 초기 능력치를 부여한다. + 0.02 프레임마다 가속하는 변수 = NPC의 템포
    /// </summary>
    public void SetVSPlayer(int lev, ItemStatic item)
    {
        // Speed from level and item plus 5, then raised by 10%. For example, 20 + 15 + 5 = 40
        // becomes 44. Acceleration is the item value tripled.
        maxSpeed = AppData.Instance.GetSpeedBonus(lev) + AppData.Instance.GetSpeed(item.speedValue) + 5f;
        acceleration = AppData.Instance.GetAcceleration(item.accelerationValue) * 3f;

        maxSpeed *= 1.1f;

        // The backup keeps the unreduced top speed, so the corner rolls don't stack.
        maxSpeedBackup = maxSpeed;
    }

    /// <summary>
    ///MainCharacter의 이동 카운트와 실제 이동 시긴에 있어서 오차의 발생.
    /// </summary>
    private void CalcPrepoint()
    {
        PathOnePercent = Vector3.Distance(iTween.PointOnPath(pathArray, percentage), iTween.PointOnPath(pathArray, CalcOverValue(percentage)));
        // Corrects for uneven iTween spacing. If 0.001 of percentage spans 1 m where the even
        // value is 2 m, the step is doubled to keep world speed constant.
        Distortion = RealOnePercent / PathOnePercent;
        RealPercentToMove = currentSpeed * Time.deltaTime / pathLength;

        percentage = RealPercentToMove * Distortion + percentage;
        // Wrapping past 1 loops the track.
        if (percentage > 1f)
        {
            percentage -= 1f;
        }
    }

    private float CalcOverValue(float val)
    {
        // The look-ahead also wraps past 1, so near the end it stays on the path.
        val += deltaValue;
        if (val > 1f)
        {
            val -= 1f;
        }
        return val;
    }

    private void Update()
    {
        if (TrackSpecControl.Instance == null)
        {
            return;
        }

        ///게임상의 경로가 해당 범위에 들어서는 순간
        if (state == RunState.Push
            && percentage >= TrackSpecControl.Instance.trackOnPtg)
        {
            GameOn();
        }
    }
}
