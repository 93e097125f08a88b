using System;
using UnityEngine;

/// <summary>
/// Unity's part of the race scenes, played by the host: the track path and its TrackSpecControl,
/// the race controller with its FSM, the player's sled, the race camera and the objects the race
/// shows. Build it on a started game (Scenes.StartGame) after the mode, track and stage are
/// selected, as the race scene loads after the selection. Physics does not run, so a trigger
/// contact is played with Touch.
/// </summary>
public static class RaceScene
{
	/// <summary>Path percentages of the track: ready line, push end ("RUN") and goal.</summary>
	public const float ReadyPtg = 0.01f, OnPtg = 0.05f, EndPtg = 0.98f;

	/// <summary>The "track002" path, a gentle S of the given length, and its TrackSpecControl with one camera tab set per mode.</summary>
	public static TrackSpecControl Track(float length = 400f)
	{
		GameObject go = Scenes.Hidden("track002");
		iTweenPath path = go.AddComponent<iTweenPath>();
		path.pathName = "track002";
		path.nodes.Clear();
		for (int i = 0; i <= 10; i++)
			path.nodes.Add(new Vector3(Mathf.Sin(i * 0.6f) * length * 0.02f, -i * length * 0.01f, i * length * 0.1f));

		TrackSpecControl spec = go.AddComponent<TrackSpecControl>();
		spec.trackStartPtg = spec.trackStartLugePtg = 0f;
		spec.trackReadyPtg = ReadyPtg;
		spec.trackOnPtg = OnPtg;
		spec.trackEndPtg = EndPtg;
		spec.trackEndCamPtg = EndPtg;
		spec.camTabArray = new DCTab[3];
		for (int m = 0; m < 3; m++)
		{
			DCTab tab = Scenes.Child(go, "cams" + m).AddComponent<DCTab>();
			tab.tabs = new GameObject[4];
			for (int t = 0; t < 4; t++)
			{
				tab.tabs[t] = Scenes.Child(tab.gameObject, "cam" + t);
				Scenes.Child(Scenes.Child(tab.tabs[t], "camAnchor"), "cam").AddComponent<Camera>();
				tab.tabs[t].SetActive(false);
			}
			spec.camTabArray[m] = tab;
		}
		go.SetActive(true);
		return spec;
	}

	/// <summary>The race controller and its FSM, the objects it shows (collision effect, cover, pause), the sprites and the split prefabs.</summary>
	public static SubGameControl Control()
	{
		GameObject go = Scenes.Hidden("SubGameControl");
		SubGameControl control = go.AddComponent<SubGameControl>();
		control.fsm = go.AddComponent<PlayMakerFSM>();
		go.SetActive(true);

		Scenes.AddObjects(Scenes.Hidden("collisionEffect"), Scenes.Hidden("cover"), Scenes.Hidden("inGamePause"));
		Scenes.AddPrefabs(Scenes.Prefab<PhaseTimeUI>("phaseTime"), Scenes.Prefab<PhaseTimeVSUI>("phaseTimeVS"));
		return control;
	}

	/// <summary>The player's sled: PathMoveControl (tag Player, a collider) with its body anchor, one body per mode
	/// (Anchor/figureAnchor/model), the four wall probes FL FR RL RR and the ground probes.</summary>
	public static PathMoveControl Sled()
	{
		GameObject go = Scenes.Hidden("playerSled");
		go.tag = "Player";
		go.AddComponent<Collider>();
		Scenes.Child(go, "bodyAnchor");
		PathMoveControl move = go.AddComponent<PathMoveControl>();
		move.bobsleighControl = Body(go, "bobsleigh");
		move.lugeControl = Body(go, "luge");
		move.skeletonControl = Body(go, "skeleton");
		move.exp = Scenes.Prefab("fx-collision");
		move.dirTarget = new LoockAtTarget[4];
		for (int i = 0; i < 4; i++) move.dirTarget[i] = Scenes.Child(go, "probe" + i).AddComponent<LoockAtTarget>();
		foreach (string name in new[] { "FL", "FR", "RL", "RR" })
		{
			GameObject probe = Scenes.Child(go, name);
			probe.AddComponent<Collider>();
			probe.AddComponent<CheckStuckObject>();
		}
		move.gravityCoefficient = 0.02f;
		move.drag = 0.9f;
		move.stuckPow = 1f;

		GameObject gather = Scenes.Child(go, "gather");
		gather.AddComponent<Collider>();
		gather.AddComponent<SledCoinGather>();
		gather.AddComponent<SledBlockGather>();
		SledGodModAnimation god = go.AddComponent<SledGodModAnimation>();
		god.hideAnim = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, -1f), new Keyframe(1f, 1f));
		go.SetActive(true);
		if (SubGameControl.Instance != null) SubGameControl.Instance.sledGodModAnimation = god;
		return move;
	}

	/// <summary>The race camera: eight camera points, the move and rotation anchors, the camera itself and the replay's orbit.</summary>
	public static CamControl Camera()
	{
		GameObject go = Scenes.Hidden("CamControl");
		CamControl cam = go.AddComponent<CamControl>();
		cam.gameMode = GameData.selectedGameMode;
		cam.camPos = new Transform[8];
		cam.camParentAnchor = new Transform[8];
		for (int i = 0; i < 8; i++) cam.camPos[i] = cam.camParentAnchor[i] = Scenes.Child(go, "camPos" + i).transform;
		cam.camMoveAnchor = Scenes.Child(go, "camMoveAnchor").transform;
		cam.camRotAnchor = Scenes.Child(cam.camMoveAnchor.gameObject, "camRotAnchor").transform;
		cam.cam = Scenes.Child(cam.camRotAnchor.gameObject, "cam").AddComponent<UnityEngine.Camera>();
		cam.camAnimator = cam.camRotAnchor.gameObject.AddComponent<Animator>();
		cam.accToFov = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(5f, 20f));
		cam.extraCamPoint = new int[0];
		cam.camNoiseMoveScale = Vector3.one;
		Scenes.Child(cam.camRotAnchor.gameObject, "orbitAnchor");
		go.SetActive(true);
		go.AddComponent<OrbitCam>();
		return cam;
	}

	/// <summary>The whole race scene on the selected mode: track, controller, sled and camera. Returns the sled.</summary>
	public static PathMoveControl Build(float length = 400f)
	{
		Track(length);
		Control();
		PathMoveControl sled = Sled();
		Camera();
		return sled;
	}

	/// <summary>A trigger zone of the track: a collider object with the tag (CornerLeft, CornerRight, CornerEnd, Track…).</summary>
	public static GameObject Zone(string tag, params Type[] components)
	{
		GameObject go = new GameObject(tag, components);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>Plays a trigger contact as the physics engine would: OnTriggerEnter to each side with the other's collider.</summary>
	public static void Touch(GameObject mover, GameObject zone)
	{
		mover.SendMessage("OnTriggerEnter", zone.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		zone.SendMessage("OnTriggerEnter", mover.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	static Transform Body(GameObject sled, string name)
	{
		GameObject body = Scenes.Child(sled, name);
		GameObject figure = Scenes.Child(Scenes.Child(body, "Anchor"), "figureAnchor");
		HideMeshModel model = Scenes.Child(figure, "model").AddComponent<HideMeshModel>();
		model.meshs = new MeshRenderer[0];
		return body.transform;
	}
}
