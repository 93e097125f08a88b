/*
 * Drives one sled along a looping iTween path. Each LateUpdate advances a 0 to 1 path percentage
 * at a distance-corrected speed, then places and aims the object on the path. It rolls bodyAnchor
 * from corner forces, slope and steering input, then drops the visible sled onto layer-10 track
 * geometry with a raycast and derives the next frame's gravity from that sled's roll. While
 * isRecord is set, FixedUpdate samples the run into recordDataList, and replay mode plays slot 4
 * back instead of simulating. Callers prepare with InitSetting or GameGo, start motion with
 * GameIsPlay or BonusGameIsPlay, and finish with GameGoal and GameEnd.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathMoveControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awakened instance; VRHeadControll reads acceleration
	/// through it.
	/// </summary>
	public static PathMoveControl Instance;

	public bool isBonusMode = false;

	public Transform bobsleighControl;
	public Transform lugeControl;
	public Transform skeletonControl;

	public GameObject exp;

	private PreliminaryInspection pInspection;

	public enum PlayType
	{
		player,
		npc,
		replay
	}	

	public PlayType playType = PlayType.player;

	[HideInInspector]
	public Transform sledObj;

	private Transform sledAnchor;

	private Ray ray;
	private RaycastHit hit;

	private Transform bodyAnchor;

	public LoockAtTarget[] dirTarget;

	[HideInInspector]
	public Transform tf;

	private Transform cameraAnchor;

	[HideInNormalInspector]
	public Vector3[] pathArray;
	[HideInNormalInspector]
	public float maxSpeed;
	[HideInNormalInspector]
	public float currentSpeed;
	[HideInNormalInspector]
	public float acceleration;
	public float bonusSpeed;
	private float finalMaxSpeed;
	private float eqAccelerate;

	/// <summary>
	/// Fraction of speed kept after a collision slowdown, set in GameIsPlay.
	/// </summary>
	private float decell;

	[HideInNormalInspector]
	public float pathLength;
	[HideInInspector]
	public float percentage;
	/// <summary>
	/// RealOnePercent is what 0.001 of the path would measure if evenly spaced; PathOnePercent is
	/// what it measures at the current point.
	/// </summary>
	private float PathOnePercent;
	private float RealOnePercent;
	private float Distortion;
	private float RealPercentToMove;

	/// <summary>
	/// Per-frame push added to pow for the player (corner pull minus slope gravity), or a target
	/// roll in degrees for NPCs.
	/// </summary>
	[HideInInspector]
	public float force;
	/// <summary>
	/// Slope term from the last raycast: roll in degrees times gravityCoefficient, zero while roll
	/// is under 5 degrees.
	/// </summary>
	[HideInInspector]
	public float gravity;
	public float gravityCoefficient;

	/// <summary>
	/// Roll rate of bodyAnchor; LateUpdate turns it by pow * 50 degrees per second.
	/// </summary>
	private float pow;

	/// <summary>
	/// 0 straight, 1 left corner, 2 right corner, set by corner triggers and published as
	/// GameData.trackState.
	/// </summary>
	private int dirType;

	public float drag;

	public float stuckPow;

	/// <summary>
	/// Look-ahead step of 0.001 of the path.
	/// </summary>
	private float deltaValue = 0.001f;

	/// <summary>
	/// True for 0.1 s after a collision slowed the sled; during that time steering input is ignored
	/// and no further slowdown applies.
	/// </summary>
	private bool doubleExecution;

	private bool isPlay;
	private bool isGoal;

	[HideInInspector]
	public bool isRecord;

	[HideInInspector]
	public float recordCount;
	[HideInInspector]
	public List<RecordEntity>[] recordDataList;

	private Vector3 indexVec;

	private float index1, index2, index3;

	/// <summary>
	/// Raycasts hit only layer 10.
	/// </summary>
	private int layerMask = 1 << 10;
	private float indexX, indexY;

	private int indexInt1, indexInt2;

	private Quaternion rot1, rot2;

	public float horMoveSpeed = 0.12f;

	private void Awake()
	{
		Instance = this;

		switch (GameData.selectedGameMode)
		{
			case DCGameMode.Bobsleigh:
				DCUtility.TabSelect(0, bobsleighControl, lugeControl, skeletonControl);
				sledObj = bobsleighControl;
				break;
			case DCGameMode.Luge:
				DCUtility.TabSelect(1, bobsleighControl, lugeControl, skeletonControl);
				sledObj = lugeControl;
				break;
			case DCGameMode.Skeleton:
				DCUtility.TabSelect(2, bobsleighControl, lugeControl, skeletonControl);
				sledObj = skeletonControl;
				break;
		}
	}
	
	private void OnEnable()
	{
		// Paired with OnDisable, so a disabled sled ignores stuck events.
		CheckStuckObject.OnStuckDiretion.OnAction += OnStuckEnter;
	}

	private void OnDisable()
	{
		CheckStuckObject.OnStuckDiretion.OnAction -= OnStuckEnter;
	}

	public void SetAcceleration(float acc)
	{
		acceleration = acc;
		// This call never passes a negative value to the camera, though other code lowers it
		// later.
		GameData.accelerationForCam = Mathf.Max(0f, acc);
	}

	/// <summary>
	/// Resets roll, steering and record state for a new run and allocates fresh empty record lists,
	/// discarding earlier samples; bodyAnchor is found in Start, so this must run after Start.
	/// </summary>
	public void InitSetting()
	{
		isPlay = false;
		isGoal = false;
		gravity = 0f;
		pow = 0f;
		bodyAnchor.localEulerAngles = Vector3.zero;
		GameData.horAxis = 0f;
		isRecord = false;

		if (MapTrackerControl.Instance != null)
			MapTrackerControl.Instance.SetSledObj(sledObj);

		recordDataList = new List<RecordEntity>[5];
		for(int i = 0; i < 5; i++)
		{
			recordDataList[i] = new List<RecordEntity>();
		}
	}

	public void SetSpeed(float speed)
	{
		currentSpeed = speed;
		GameData.speed = speed;
	}
	public void SetPercentage(float percentage)
	{
		this.percentage = percentage;
	}

	private void Start()
	{
		tf = GetComponent<Transform>();		

		// Start runs after Awake, so sledObj is already chosen when its Anchor child is looked up.
		pathArray = iTweenPath.GetPath("track002");

		bodyAnchor = transform.Find("bodyAnchor");
		sledAnchor = sledObj.Find("Anchor");

		gravity = 0f;
		pow = 0f;
		bodyAnchor.localEulerAngles = Vector3.zero;
		GameData.horAxis = 0f;

		pathLength = iTween.PathLength(pathArray);
		// Example: a 1000-unit path gives 1 unit per 0.001 step if the path were evenly spaced.
		RealOnePercent = pathLength * deltaValue;        
	}

	private void Update()
	{
		
	}

	private void LateUpdate()
	{
		// Skips paused frames, so the replay clock (recordCount, in seconds) stands still while
		// paused and the replay controls may move it.
		if (Time.timeScale == 0f)
			return;
		
		if (playType == PlayType.replay)
		{
			if(isRecord)
			{
				// GameGo fills this slot from LoadPlayData; without it nothing moves.
				if (recordDataList[4] == null)
					return;

				recordCount += Time.deltaTime;
				// Samples are read as 50 per second of recordCount. At 1.234 s, index2 is 61.7, so
				// entries 61 and 62 are blended with weight 0.7.
				index2 = recordCount * 50;
				indexInt1 = Mathf.FloorToInt(index2);
				indexInt2 = Mathf.CeilToInt(index2);
				index3 = index2 - indexInt1;

				// Past the end, the last entry is drawn and playback stops, so indexInt2 never reads
				// past the list.
				if (indexInt2 >= recordDataList[4].Count)
				{
					isRecord = false;
					indexInt1 = indexInt2 = recordDataList[4].Count - 1;
				}

				percentage = Mathf.Lerp(recordDataList[4][indexInt1].position, recordDataList[4][indexInt2].position, index3);

				iTween.PutOnPath(tf, pathArray, percentage);

				tf.LookAt(iTween.PointOnPath(pathArray, CalcOverValue(percentage)));
				// Replay keeps only yaw, while live play lets LookAt pitch the object.
				tf.eulerAngles = new Vector3(0, tf.eulerAngles.y, 0);

				rot1 = Quaternion.identity;
				// Angles are blended as quaternions, so a pair such as 359 and 1 degrees turns the
				// short way.
				rot1.eulerAngles = new Vector3(0, 0, recordDataList[4][indexInt1].angle);

				rot2 = Quaternion.identity;
				rot2.eulerAngles = new Vector3(0, 0, recordDataList[4][indexInt2].angle);

				bodyAnchor.localRotation = Quaternion.Lerp(rot1, rot2, index3);
				GameData.sledAngle = CalcAngle(bodyAnchor.localEulerAngles.z);

				GameData.speed = Mathf.Lerp(recordDataList[4][indexInt1].speed, recordDataList[4][indexInt2].speed, index3);
				GameData.accelerationForCam = Mathf.Lerp(recordDataList[4][indexInt1].accel, recordDataList[4][indexInt2].accel, index3);
			}
		}
		else
		{
			CalcPrepoint();

			iTween.PutOnPath(tf, pathArray, percentage);

			// Aims at the point 0.001 of the path ahead, wrapping at 1.
			tf.LookAt(iTween.PointOnPath(pathArray, CalcOverValue(percentage)));

			switch(playType)
			{
				case PlayType.npc:
					// NPCs ease roll back to level on straights. In corners they lean toward a
					// target of 3.5 degrees per unit of speed, capped at 80; for example, speed 20
					// gives 70 degrees. The blend rate also scales with speed.
					if(dirType == 0)
					{
						bodyAnchor.localRotation = Quaternion.Lerp(bodyAnchor.localRotation, Quaternion.identity, Time.deltaTime * currentSpeed * 0.07f);
					}
					else
					{
						switch(dirType)
						{
							case 1:
								force = Mathf.Clamp(-currentSpeed * 3.5f, -80f, 0f);
								break;
							case 2:
								force = Mathf.Clamp(currentSpeed * 3.5f, 0f, 80f);
								break;
						}

						rot1 = Quaternion.identity;
						rot1.eulerAngles = new Vector3(0, 0, force);

						bodyAnchor.localRotation = Quaternion.Lerp(bodyAnchor.localRotation, rot1, Time.deltaTime * currentSpeed * 0.1f);
					}
					break;
				case PlayType.player:
					switch (dirType)
					{
						case 0:
							// On straights only the slope pushes; steering against a slope above
							// 0.2 adds 1.2 per second of acceleration.
							force = -gravity;
							if(Mathf.Abs(gravity) > 0.2f)
							{
								if ((gravity > 0 && GameData.controlAxis < 0) || (gravity < 0 && GameData.controlAxis > 0))
								{
									acceleration += Time.deltaTime * 1.2f;
									GameData.accelerationForCam += Time.deltaTime * 5f;
								}
							}
							break;
						case 1:
							// Corners pull outward by 0.04 per unit of speed up to 1.3 (speed 25
							// gives 1.0), with the slope term subtracted.
							force = Mathf.Clamp(-currentSpeed * 0.04f, -1.3f, 0f) - gravity;
							break;
						case 2:
							force = Mathf.Clamp(currentSpeed * 0.04f, 0f, 1.3f) - gravity;
							break;
					}

					pow += force;
					pow *= drag;

					// Caps pow at a tenth of speed, so a stopped sled cannot roll.
					index1 = currentSpeed * 0.1f;

					pow = Mathf.Clamp(pow, -index1, index1);

					// In a corner pow may not point against the corner's side: a right corner
					// drops negative pow and a left corner drops positive pow.
					if ((dirType == 2 && pow < 0f) || (dirType == 1 && pow > 0f))
					{
						pow = 0f;
					}

					if (!doubleExecution)
					{
						if (Mathf.Abs(GameData.controlAxis) > 0)
						{
							if (dirType != 0)
							{
								// Steering against the corner's pull cancels the built-up pow
								// before the input is added.
								if((pow > 0 && GameData.controlAxis < 0) || (pow < 0 && GameData.controlAxis > 0))
								{
									pow = 0;
								}
							}

							pow += GameData.controlAxis * horMoveSpeed;
							
						}
					}

					bodyAnchor.Rotate(0f, 0f, pow * 50f * Time.deltaTime);

					// Euler z runs 0 to 360; CalcAngle makes it signed, so 350 reads as -10.
					index1 = CalcAngle(bodyAnchor.localEulerAngles.z);
					index2 = Mathf.Abs(index1);

					GameData.sledAngle = index1;

					if (isGoal)
					{
						bodyAnchor.localRotation = Quaternion.Lerp(bodyAnchor.localRotation, Quaternion.identity, Time.deltaTime);
					}

					// At 83 degrees the roll is pinned, stuckState reports the side, pow is reset
					// and acceleration drains 1.5 per second. Riding high, from 70 to below 83
					// degrees, instead adds 0.2 or 0.4 per second.
					if (index2 >= 83f)
					{
						if (index1 > 0)
						{
							bodyAnchor.localEulerAngles = new Vector3(0, 0, 83f);
							GameData.stuckState = 1f;
						}
						else if (index1 < 0)
						{
							bodyAnchor.localEulerAngles = new Vector3(0, 0, -83f);
							GameData.stuckState = -1f;
						}

						pow = 0f;
						acceleration -= Time.deltaTime * 1.5f;
						GameData.accelerationForCam -= Time.deltaTime * 1.5f;
					}
					else
					{
						if (index2 > 72f)
						{
							acceleration += Time.deltaTime * 0.4f;
							GameData.accelerationForCam += Time.deltaTime * 0.5f;
						}
						else if (index2 >= 70f)
						{
							acceleration += Time.deltaTime * 0.2f;
							GameData.accelerationForCam += Time.deltaTime * 0.2f;
						}

						GameData.stuckState = 0f;
					}

					break;
			}

			AccelerationControll();
		}

		// The ray starts at bodyAnchor and points along its down axis for up to 5 units, so the
		// visible sled sits on the track beneath the rolled body.
		ray = new Ray(bodyAnchor.position, -bodyAnchor.up);

		if (Physics.Raycast(ray, out hit, 5f, layerMask))
		{
			sledObj.position = hit.point;
			sledObj.eulerAngles = new Vector3(0, bodyAnchor.eulerAngles.y, 0);

			// Without distinct side hits there is no direction to measure, and gravity keeps last
			// frame's value.
			if (Vector3.Distance(dirTarget[2].hit.point, dirTarget[3].hit.point) <= 0f)
				return;

			// Roll is the angle between the side-to-side hit line and the sled's right axis,
			// negative when that line points below horizontal.
			indexVec = dirTarget[3].hit.point - dirTarget[2].hit.point;
			index1 = Vector3.Angle(Vector3.up, indexVec);
			index2 = Vector3.Angle(sledObj.right, indexVec);

			indexX = index1 > 90f ? -index2 : index2;
			sledObj.eulerAngles = new Vector3(0, bodyAnchor.eulerAngles.y, indexX);

			// Pitch comes from the front-to-back hit line, signed the opposite way.
			indexVec = dirTarget[0].hit.point - dirTarget[1].hit.point;
			index1 = Vector3.Angle(Vector3.up, indexVec);
			index2 = Vector3.Angle(sledObj.forward, indexVec);

			indexY = index1 > 90f ? index2 : -index2;


			rot2 = Quaternion.identity;
			// The anchor gets 70% of the pitch and a small yaw opposite the roll.
			rot2.eulerAngles = new Vector3(indexY * 0.7f, -indexX * 0.03f, 0f);

			sledAnchor.localRotation = rot2;

			// Each pair's mean hit distance is scaled by sin 45° and sin 80°, and the sled is
			// placed along the ray at the smallest of these two and the centre hit distance.
			index1 = (dirTarget[0].hit.distance + dirTarget[1].hit.distance) * 0.5f * Mathf.Sin(45f * Mathf.Deg2Rad);
			index2 = (dirTarget[2].hit.distance + dirTarget[3].hit.distance) * 0.5f * Mathf.Sin(80f * Mathf.Deg2Rad);            
			
			if (index1 > index2)
			{
				index1 = index2;
			}

			if(hit.distance < index1)
			{
				index1 = hit.distance;
			}

			sledObj.position = ray.GetPoint(index1);

			// Roll under 5 degrees counts as flat. For example, 12 degrees with a coefficient of
			// 0.05 gives gravity 0.6, which is a -0.6 push on the next straight frame.
			if (Mathf.Abs(indexX) < 5f)
			{
				indexX = 0f;
			}

			gravity = indexX * gravityCoefficient;					
		}
	}

	private void FixedUpdate()
	{
		// Bonus runs are not recorded.
		if (isBonusMode)
			return;

		// Records live runs only; recordDataList must exist, and GameGo ensures it before setting
		// isRecord.
		if(isRecord && playType != PlayType.replay)
		{			
			// The raw 0 to 360 z angle is stored; replay blends it as a quaternion and then
			// converts it with CalcAngle.
			AddRecordData(4, percentage, bodyAnchor.localEulerAngles.z, currentSpeed, GameData.accelerationForCam);

			if(GameData.selectedGameType == DCGameType.VS)
			{
				for(int i = 0; i < GameData.currentVSPlayerCount; i++)
				{
					// Opponents record position and roll only.
					AddRecordData(i, VSControl.Instance.vsPlayer[i].percentage, VSControl.Instance.vsPlayer[i].bodyAnchor.localEulerAngles.z, 0f, 0f);
				}
			}			
		}
	}
	public void AddRecordData(int id, float pos, float angle, float speed, float accel)
	{		
		recordDataList[id].Add(new RecordEntity(pos, angle, speed, accel));
	}

	/// <summary>
	/// Triggers without these tags still republish the current dirType.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("CornerLeft"))
		{
			dirType = 1;

			if(playType == PlayType.player)
			{
				// The corner's PreliminaryInspection is kept so the CornerEnd trigger can close
				// it.
				pInspection = other.GetComponent<PreliminaryInspection>();				
			}
		}
		else if(other.tag.Equals("CornerRight"))
		{
			dirType = 2;

			if (playType == PlayType.player)
			{
				pInspection = other.GetComponent<PreliminaryInspection>();
			}
		}
		else if(other.tag.Equals("CornerEnd"))
		{
			dirType = 0;

			if (playType == PlayType.player)
			{
				switch(GameData.selectedGameType)
				{
					case DCGameType.Single:
						SubGameControl.Instance.PlayerPassPhaseTrigger();
						break;
					case DCGameType.VS:
						SubGameControl.Instance.PlayerPassPhaseTriggerVS();
						break;
					case DCGameType.ChampionCup:
						SubGameControl.Instance.PlayerPassPhaseTriggerChamp();
						break;
				}

				if (pInspection != null)
				{
					pInspection.EndPoint();
					pInspection = null;
				}
			}
		}

		GameData.trackState = dirType;
	}

	/// <summary>
	/// Replay loads only slot 4 from the selected record, while live play empties all five lists.
	/// Both restart the clock and set isRecord, which starts playback or sampling.
	/// </summary>
	public void GameGo()
	{
		if(recordDataList == null)
		{
			recordDataList = new List<RecordEntity>[5];
			for (int i = 0; i < 5; i++)
			{
				recordDataList[i] = new List<RecordEntity>();
			}
		}

		if(playType == PlayType.replay)
		{
			recordDataList[4] = DataClass.Instance.LoadPlayData(GameData.selectedRecordOrder, 4);

			recordCount = 0f;                        
			isRecord = true;			
		}
		else
		{
			recordCount = 0f;
			for (int i = 0; i < 5; i++)
			{
				recordDataList[i].Clear();
			}
			isRecord = true;
		}
	}

	/// <summary>
	/// The speed cap is the level bonus plus equipment speed. finalMaxSpeed adds bonusSpeed and
	/// 1.25 per speed boost level as headroom, and eqAccelerate is the acceleration
	/// AccelerationControll eases toward. decell is 0.72 plus 0.03 per bump upgrade, so bump 2
	/// keeps 78% of speed after a hit.
	/// </summary>
	public void GameIsPlay()
	{
		UserData ud = DataClass.Instance.userData;
		ItemStatic itemStatic = ud.GetEquipmentOfGameMode(GameData.selectedGameMode);

		maxSpeed = AppData.Instance.GetSpeedBonus(ud.Level) + AppData.Instance.GetSpeed(itemStatic.speedValue);
		eqAccelerate = AppData.Instance.GetAcceleration(itemStatic.accelerationValue) + GameData.GetBoostLevel("accel") * 0.125f;
		finalMaxSpeed = maxSpeed + bonusSpeed + GameData.GetBoostLevel("speed") * 1.25f;

		ItemUpgradeInfo iui = ud.upgradeDict[itemStatic.itemId];
		decell = 0.72f + iui.bump * 0.03f;

		isPlay = true;
		GameData.maxSpeed = maxSpeed;
	}

	/// <summary>
	/// Fixed speeds for bonus runs: cap 17 with headroom to 29; eqAccelerate and decell keep their
	/// earlier values.
	/// </summary>
	public void BonusGameIsPlay()
	{
		maxSpeed = 17f;
		GameData.maxSpeed = maxSpeed;
		finalMaxSpeed = maxSpeed + 12f;
		isPlay = true;
	}

	/// <summary>
	/// With isPlay off, AccelerationControll applies -7 per second within the range 0 to maxSpeed,
	/// so from 21 the sled stops in 3 seconds while roll eases level.
	/// </summary>
	public void GameGoal()
	{
		isPlay = false;
		isGoal = true;
		GameData.controlAxis = 0;
		acceleration = -7f;
		GameData.accelerationForCam = -7f;
	}

	public void GameEnd()
	{
		isRecord = false;

		// Replays save nothing, and bonus runs only set recordCompleted.
		if(playType == PlayType.replay)
		{
			return;
		}

		if (!isBonusMode)
		{
			string gameName = string.Empty;
			switch (GameData.selectedGameMode)
			{
				case DCGameMode.Bobsleigh:
					gameName = "Bobsleigh";
					break;
				case DCGameMode.Luge:
					gameName = "Luge";
					break;
				case DCGameMode.Skeleton:
					gameName = "Skeleton";
					break;
			}
			// Gives a label such as "Luge, Stage 2-3" for season index 1 and stage index 2.
			gameName += string.Format(", Stage {0}-{1}", GameData.selectedSeasonNum + 1, GameData.selectedStageNum + 1);
			DataClass.Instance.SavePlayData(recordDataList, gameName);
		}
		else
		{
			GameData.recordCompleted = true;
		}
	}
		
	/// <summary>
	/// While playing, speed is clamped to finalMaxSpeed. Above maxSpeed, positive acceleration and
	/// camera acceleration fade toward 0; below it, they ease toward eqAccelerate and 0.7, so speed
	/// past maxSpeed coasts instead of growing. When not playing, speed is clamped to maxSpeed.
	/// </summary>
	private void AccelerationControll()
	{
		if (isPlay)
		{			
			currentSpeed = Mathf.Clamp(currentSpeed + acceleration * Time.deltaTime, 0f, finalMaxSpeed);

			if (maxSpeed < currentSpeed && acceleration > 0f)
			{
				acceleration = Mathf.Lerp(acceleration, 0f, Time.deltaTime);
			}

			if (maxSpeed > currentSpeed && acceleration < eqAccelerate)
			{
				acceleration = Mathf.Lerp(acceleration, eqAccelerate, Time.deltaTime);
			}

			if (maxSpeed < currentSpeed && GameData.accelerationForCam > 0f)
			{
				GameData.accelerationForCam = Mathf.Lerp(GameData.accelerationForCam, 0f, Time.deltaTime);
			}

			if (maxSpeed > currentSpeed && GameData.accelerationForCam < 0.7f)
			{
				GameData.accelerationForCam = Mathf.Lerp(GameData.accelerationForCam, 0.7f, Time.deltaTime);
			}
		}
		else
		{
			currentSpeed = Mathf.Clamp(currentSpeed + acceleration * Time.deltaTime, 0f, maxSpeed);
		}

		

		GameData.speed = currentSpeed;
	}

	/// <summary>
	/// Acts only in the "run" state. A player hit named "RR" or "FR" sets pow to -stuckPow, and
	/// "RL" or "FL" sets it to +stuckPow; each then slows the sled and shows effects. Replays show
	/// only effects, sound and shake, since motion comes from the record.
	/// </summary>
	private void OnStuckEnter(string name, Vector3 pos)
	{
		if (playType == PlayType.player && SubGameControl.Instance.fsm.ActiveStateName.Equals("run"))
		{
			switch (name)
			{
				case "RR":
				case "FR":
					pow = -stuckPow;
					StartCoroutine(Deceleration(pos));
					GameObjectProvider.Instance.QuitObject("collisionEffect");
					GameObjectProvider.Instance.StartupObject("collisionEffect", "right");
					CamControl.Instance.CamShake();
					break;
				case "RL":
				case "FL":
					pow = stuckPow;
					StartCoroutine(Deceleration(pos));
					GameObjectProvider.Instance.QuitObject("collisionEffect");
					GameObjectProvider.Instance.StartupObject("collisionEffect", "left");
					CamControl.Instance.CamShake();
					break;
			}
		}
		else if (playType == PlayType.replay && SubGameControl.Instance.fsm.ActiveStateName.Equals("run"))
		{
			switch (name)
			{
				case "RR":
				case "FR":
				case "RL":
				case "FL":
					PoolManagerUtility.Spawn("fx", this.exp, pos, transform.rotation);

					switch (Random.Range(0, 3))
					{
						case 0:
							DCUtility.soundPopAtOrigin("collision1");
							break;
						case 1:
							DCUtility.soundPopAtOrigin("collision2");
							break;
						case 2:
							DCUtility.soundPopAtOrigin("collision3");
							break;
					}
					CamControl.Instance.CamShake();
					break;
			}
		}
	}

	/// <summary>
	/// Maps 0 to 360 onto -180 to 180, for example 350 to -10.
	/// </summary>
	private float CalcAngle(float angle)
	{
		return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
	}

	/// <summary>
	/// Runs only while the absolute value of gravity is under 1. Effects play on every call, but
	/// doubleExecution gates the slowdown: the first hit multiplies speed above 10 by decell (30 *
	/// 0.78 = 23.4), and later hits within 0.1 s neither slow the sled nor let steering through.
	/// </summary>
	private System.Collections.IEnumerator Deceleration(Vector3 pos)
	{
		if (Mathf.Abs(gravity) < 1f)
		{
			PoolManagerUtility.Spawn("fx", this.exp, pos, transform.rotation);

			switch (Random.Range(0, 3))
			{
				case 0:
					DCUtility.soundPopAtOrigin("collision1");
					break;
				case 1:
					DCUtility.soundPopAtOrigin("collision2");
					break;
				case 2:
					DCUtility.soundPopAtOrigin("collision3");
					break;
			}

			if (!doubleExecution)
			{
				doubleExecution = true;

				if (currentSpeed > 10)
				{
					DownSpeed();
				}
				yield return new WaitForSeconds(0.1f);
				doubleExecution = false;
			}
		}
	}

	private void DownSpeed()
	{
		currentSpeed *= decell;
		GameData.speed = currentSpeed;
	}

	/// <summary>
	/// iTween percentages are not evenly spaced in distance, so the step speed * dt / pathLength is
	/// scaled by expected over measured length of the next 0.001. Example: pathLength 1000, a local
	/// 0.001 step measuring 2 units, speed 20 and dt 0.02 give 0.0004 * 0.5 = 0.0002, which is 0.4
	/// units here.
	/// </summary>
	private void CalcPrepoint()
	{
		PathOnePercent = Vector3.Distance(iTween.PointOnPath(pathArray, percentage) , iTween.PointOnPath(pathArray, CalcOverValue(percentage)));
		Distortion = RealOnePercent / PathOnePercent;
		RealPercentToMove = currentSpeed * Time.deltaTime / pathLength;
		percentage = RealPercentToMove * Distortion + percentage;

		// The path loops, so the value wraps past 1.
		if(percentage > 1f)
		{
			percentage -= 1f;
		}
	}

	private float CalcOverValue(float val)
	{
		val += deltaValue;
		if (val > 1f)
		{
			val -= 1f;
		}
		return val;
	}
}
