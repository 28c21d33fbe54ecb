// The race levels (one lane along +z: the same placeholder track under every level name the code
// loads) and the prefabs GameGlobals loads for a race through Resources: the timer, the message
// generators and listeners, the race camera, the four runners (components, tags, bones and named
// clips with the animation events that spawn the gadgets), the HUD and the messages.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class RaceLevel
	{
		public static readonly string[] Levels = { "NewCity_01_SO", "NewCity_02_SO", "OldCity_01_SO", "OldCity_02_SO",
			"Industry_01_SO", "Industrial_02_SO", "Dockyard_Lvl1", "Dockyard_Lvl2" };
		/// <summary>Where the finish is along the lane.</summary>
		public const float Length = 120;
		const int HUDLayer = 5, ScoreCardLayer = 6, ObjectiveLayer = 7;

		public static void Register()
		{
			foreach (string level in Levels)
			{
				Engine.RegisterScene(level, Build);
			}
			Engine.RegisterResource("Timer", () => Prefab<Timer>("Timer").gameObject);
			Engine.RegisterResource("GameInputMessageGenerator", () => Generator<GameInputMessageGenerator>("GameInputMessageGenerator"));
			Engine.RegisterResource("GameAIMessageGenerator", () => Generator<GameAIMessageGenerator>("GameAIMessageGenerator"));
			Engine.RegisterResource("GameNetworkMessageGenerator", () => Generator<NetworkMessageGenerator>("GameNetworkMessageGenerator"));
			Engine.RegisterResource("GameInputMessageListener", () => Prefab<GameInputMessageListener>("GameInputMessageListener").gameObject);
			Engine.RegisterResource("PlayerCamera", PlayerCamera);
			Engine.RegisterResource("NewIxvoria/Ixvoria", () => Runner("Ixvoria"));
			Engine.RegisterResource("NewKaya/Kaya", () => Runner("Kaya"));
			Engine.RegisterResource("Kaal/Kaal", () => Runner("Kaal"));
			Engine.RegisterResource("Frogman/Frogman", () => Runner("Frogman"));
			Engine.RegisterResource("HUD", () => HUD("HUD"));
			Engine.RegisterResource("HUD_LowEnd", () => HUD("HUD_LowEnd"));
			Engine.RegisterResource("SnapView", () => Message("SnapView", ""));
			Engine.RegisterResource("Opponent_Disconnect_Message", OpponentDisconnectMessage);
			Engine.RegisterResource("Disconnected", () => Message("Disconnected", "DISCONNECTED"));
		}

		// ---- the level

		static void Build()
		{
			Kit.Begin();
			GameObject camera = Kit.Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// PlayerManager spawns the race: both runners, their input, the timer, the race camera and the HUD.
			Kit.Add<PlayerManager>(Kit.Obj("PlayerManager"));
			Kit.Add<BgSoundManager>(Kit.Obj("BgSoundManager"));
			Kit.Add<SFXsoundManager>(Kit.Obj("SFXsoundManager"));

			Kit.Obj("StartPoint");
			Kit.Obj("EndPoint").transform.position = new Vector3(0, 0, Length);
			// The car the runners start from, and the one the intro camera rides with.
			GameObject car = Kit.Obj("AllaTorCarPrefab");
			car.transform.position = new Vector3(0, 0, 4);
			Kit.Obj("PlayerPosition", car.transform).transform.position = new Vector3(0, 0.05f, 5);
			GameObject manza = Kit.Obj("SellanexManzaCarPrefab");
			manza.transform.position = new Vector3(6, 0, 5);
			Transform camPos = Kit.Obj("CamPos1", manza.transform).transform;
			camPos.position = new Vector3(7, 2, 5);
			camPos.rotation = Quaternion.Euler(5, -90, 0);

			int level = LayerMask.NameToLayer("Layer_LevelObjects");
			Solid("Ground", new Vector3(0, -0.5f, Length / 2), new Vector3(8, 1, Length + 60), level);
			// A low crate to vault on the way, with its vault zone before it.
			Solid("Crate", new Vector3(0, 0.25f, 50), new Vector3(3, 0.5f, 1), level);
			Zone("TAG_VaultObject", new Vector3(0, 1, 48.5f), new Vector3(4, 2, 3));
			// A wall beside the lane to run along, and a ledge to grab.
			Solid("SideWall", new Vector3(1.5f, 2, 75), new Vector3(0.5f, 4, 10), level);
			Zone("TAG_SideWallRunObject", new Vector3(0, 1, 75), new Vector3(2, 2, 10));
			Zone("TAG_LedgeGrab", new Vector3(0, 3, 90), new Vector3(2, 2, 2));
			// Camera zones.
			Zone("TAG_ZoomOut", new Vector3(0, 1, 30), new Vector3(4, 4, 6));
			Zone("TAG_ZoomIn", new Vector3(0, 1, 100), new Vector3(4, 4, 6));
			Zone("TAG_FOVInc", new Vector3(0, 1, 62), new Vector3(4, 4, 4));
			Zone("TAG_FOVDec", new Vector3(0, 1, 68), new Vector3(4, 4, 4));
			Zone("TAG_Yaw", new Vector3(0, 1, 110), new Vector3(4, 4, 4));
			// A Talvilia crystal where the local runner lands at the start, Ixvoria crystals along the lane.
			Zone("Tag_CollectibleDrystal", new Vector3(0, 1, 5), Vector3.one).name = "Drystal";
			foreach (float z in new[] { 20f, 40f, 60f, 80f })
			{
				Zone("Tag_CollectibleKrystal", new Vector3(0, 1, z), Vector3.one).name = "Krystal";
			}
			Zone("TAG_LevelEnd", new Vector3(0, 2, Length), new Vector3(8, 6, 2)).name = "LevelEnd";
			// Thugs on the lane (EnemyActor) where the bot's look ahead meets no other collider first, the last
			// one far enough from the finish that a jump over it lands short of it; gadgets find their layer.
			foreach (float z in new[] { 15f, 55f, 85f })
			{
				GameObject thug = Zone("Tag_ThugTrigger", new Vector3(0, 1, z), new Vector3(2, 2, 1));
				thug.name = "Thug";
				thug.layer = LayerMask.NameToLayer("Enemy");
				Kit.Add<EnemyActor>(thug);
			}

			// Shown over the HUD while the local runner is frozen; faded out until then.
			GameObject overlay = Kit.Quad("HUD_OverlaySize", null);
			overlay.transform.position = new Vector3(0, -1000, 9);
			overlay.layer = HUDLayer;
			overlay.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
			Kit.Add<HUD_OverlaySize>(overlay);

			WinLoose winLoose = Kit.Add<WinLoose>(Kit.Obj("WinLoose"));
			winLoose.m_ScoreCard = ScoreCard();
			Kit.End();
		}

		static GameObject Solid(string name, Vector3 position, Vector3 size, int layer)
		{
			GameObject obj = Kit.Obj(name);
			obj.layer = layer;
			obj.transform.position = position;
			obj.AddComponent<BoxCollider>().size = size;
			return obj;
		}

		static GameObject Zone(string tag, Vector3 position, Vector3 size)
		{
			GameObject obj = Kit.Obj(tag);
			obj.tag = tag;
			obj.transform.position = position;
			BoxCollider box = obj.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			return obj;
		}

		/// <summary>The score card, hidden until the first runner finishes, seen through a camera of its own.</summary>
		static ScoreCard ScoreCard()
		{
			GameObject root = Kit.Obj("ScoreCard", null, false);
			root.layer = ScoreCardLayer;
			root.transform.position = new Vector3(0, -2000, 0);
			ScoreCard card = Kit.Add<ScoreCard>(root);
			card.m_camera = OverlayCamera(root.transform, ScoreCardLayer, 3);
			card.layer = 1 << ScoreCardLayer;
			card.m_Overlay = At(Kit.Quad("Overlay", root.transform), 0, 0, 12);
			card.TextObjects = At(Kit.Obj("Texts", root.transform), 0, 0, 10);
			Transform texts = card.TextObjects.transform;
			card.m_ScoreCardTitle = Text(texts, "ScoreCardTitle", 0, 8);
			card.m_PlayerName = Text(texts, "PlayerName", -8, 6);
			card.m_PlayerLevel = Text(texts, "PlayerLevel", -8, 5);
			card.m_Player_Time = Text(texts, "PlayerTime", -8, 4);
			card.m_Player_Krystals = Text(texts, "PlayerKrystals", -8, 3);
			card.m_Player_Takedowns = Text(texts, "PlayerTakedowns", -8, 2);
			card.m_Player_GadgetsUsed = Text(texts, "PlayerGadgetsUsed", -8, 1);
			card.m_Player_XPEarned = Text(texts, "PlayerXPEarned", -8, 0);
			card.m_OpponentName = Text(texts, "OpponentName", 8, 6);
			card.m_OpponentLevel = Text(texts, "OpponentLevel", 8, 5);
			card.m_Opponent_Time = Text(texts, "OpponentTime", 8, 4);
			card.m_Opponent_Krystals = Text(texts, "OpponentKrystals", 8, 3);
			card.m_Opponent_Takedowns = Text(texts, "OpponentTakedowns", 8, 2);
			card.m_Opponent_GadgetsUsed = Text(texts, "OpponentGadgetsUsed", 8, 1);
			card.m_Opponent_XPEarned = Text(texts, "OpponentXPEarned", 8, 0);
			card.xpBar = At(Kit.Quad("XPBar", root.transform), -8, -2, 10).transform;
			card.m_PlayerWinlogo = At(Kit.Quad("PlayerWinLogo", root.transform), -8, 7, 10);
			card.m_OpponentWinLogo = At(Kit.Quad("OpponentWinLogo", root.transform), 8, 7, 10);
			LevelButton(root.transform, "DASHBOARD", -6, -7);
			LevelButton(root.transform, "NEXT", 0, -7);
			card.m_RestartButton = LevelButton(root.transform, "RESTART", 6, -7).gameObject;
			return card;
		}

		// ---- prefabs

		/// <summary>A prefab's root with one component (Resources keeps it out of the scene).</summary>
		static T Prefab<T>(string name) where T : Component
		{
			return Kit.Add<T>(new GameObject(name));
		}

		static GameObject Generator<T>(string name) where T : MessageGenerator
		{
			T generator = Prefab<T>(name);
			generator.m_Listeners = new List<MessageListener>();
			return generator.gameObject;
		}

		/// <summary>The race camera; the HUD, score card and objective layers have cameras of their own.</summary>
		static GameObject PlayerCamera()
		{
			GameObject obj = new GameObject("PlayerCamera");
			obj.tag = "MainCamera";
			Camera camera = obj.AddComponent<Camera>();
			camera.cullingMask = ~((1 << HUDLayer) | (1 << ScoreCardLayer) | (1 << ObjectiveLayer));
			Kit.Add<PlayerMainCamera>(obj);
			return obj;
		}

		/// <summary>Loop clips run on; every other clip holds its last frame (the code reads their time against their length).</summary>
		static readonly string[] LoopClips = { "Idle", "Run", "Sprint", "RunInclined", "InclinedSlide", "Fall", "VerticalWallRun", "HorizontalWallRun", "VerticalSlide", "Stumble" };
		static readonly Dictionary<string, float> ClipLengths = new Dictionary<string, float>
		{
			{ "IntroStand", 1.0f }, { "Intro", 1.2f }, { "Idle", 1.5f }, { "Run", 0.7f }, { "SprintReady", 0.4f }, { "Sprint", 0.6f },
			{ "Jump", 0.8f }, { "DoubleJump", 0.8f }, { "Fall", 0.8f }, { "LandStage3", 0.6f }, { "Roll", 0.6f }, { "Vault1", 0.7f },
			{ "Fault_Vault", 1.0f }, { "GroundSlide", 1.0f }, { "SlideStop", 0.8f }, { "Pushback_Idle", 0.6f }, { "Pushback_Run", 0.6f },
			{ "GetHit", 0.6f }, { "GetHit_Recovery", 0.6f }, { "Stumble", 0.8f }, { "ForcePoseToPunch", 0.8f }, { "ForcePunchPose", 0.6f },
			{ "ShurikenThrow", 0.5f }, { "ShurikenThrow_Idle", 0.5f }, { "ShurikenThrowMultiple", 0.6f }, { "ShurikenThrowMultipleIdle", 0.6f },
			{ "FreezeMineDrop", 0.6f }, { "BlackHoleDrop", 0.6f }
		};

		/// <summary>
		/// A runner as Player uses it: controller, buffered input, named clips (the gadget throws spawn
		/// their gadget by an animation event), the rig's bones and the nodes Player needs.
		/// </summary>
		static GameObject Runner(string name)
		{
			GameObject obj = new GameObject(name);
			obj.layer = LayerMask.NameToLayer("Layer_Player");
			CharacterController controller = obj.AddComponent<CharacterController>();
			controller.center = new Vector3(0, 1, 0);
			controller.height = 2;
			controller.radius = 0.4f;
			Kit.Add<MeshRenderer>(obj);
			Animation animation = obj.AddComponent<Animation>();
			animation.wrapMode = WrapMode.ClampForever;
			foreach (KeyValuePair<string, float> clip in ClipLengths)
			{
				MenuScene.Clip(animation, clip.Key, clip.Value, System.Array.IndexOf(LoopClips, clip.Key) >= 0 ? WrapMode.Loop : WrapMode.Default);
			}
			foreach (string throwClip in new[] { "ShurikenThrow", "ShurikenThrow_Idle", "ShurikenThrowMultiple", "ShurikenThrowMultipleIdle" })
			{
				Event(animation, throwClip, 0.25f, "SpawnShurikenGadget");
			}
			Event(animation, "FreezeMineDrop", 0.3f, "SpawnFreezeMineGadget");
			Event(animation, "BlackHoleDrop", 0.3f, "SpawnBlackHoleGadget");
			Event(animation, "ForcePoseToPunch", 0.35f, "EnableForcePunchExplosionParicle");
			Event(animation, "ForcePoseToPunch", 0.75f, "DisableForcePunchExplosionParicle");
			Event(animation, "Intro", 0.1f, "HasPlayerStartedIntroAnimation");
			Event(animation, "Intro", 1.0f, "HasPlayerLandedfromIntroAnimation");
			Kit.Add<BufferedInput>(obj);
			Kit.Add<AudioPlayerObject>(obj);
			PlayerGratification gratification = Kit.Add<PlayerGratification>(obj);
			gratification.m_GratificationText = Kit.Text(obj.transform, "Gratification");
			gratification.m_GratificationText.transform.localPosition = new Vector3(0, 2.5f, 0);
			Kit.Add<NetworkMain>(obj);
			Kit.Obj(name + "_Mesh", obj.transform);

			Transform hips = Kit.Path(obj.transform, "Root_J/Spline_01_J");
			Transform chest = Kit.Path(hips, "Spline_02_J/Chest_J");
			Transform wrist = Kit.Path(chest, "R_Clavicle_J/R_Shoulder_J/R_Elbow_J/R_Wrist_J");
			hips.localPosition = new Vector3(0, 1, 0);
			chest.localPosition = new Vector3(0, 0.4f, 0);
			wrist.localPosition = new Vector3(0.3f, 0, 0.2f);
			Player player = Kit.Add<Player>(obj);
			player.m_Properties = new PlayerProperties { m_playerStage1FallDistance = 2, m_playerStage2FallDistance = 5 };
			PlayerNodes nodes = player.m_NecessaryNodes;
			nodes.m_ShurikenLaunchNode = wrist;
			nodes.m_ShurikenLaunchPartialAnimationNode = chest;
			nodes.m_ShurikenLaunchIdlePartialAnimationNode = chest;
			nodes.m_MultipleShurikenLaunchPartialAnimationNode = chest;
			nodes.m_MultipleShurikenLaunchIdlePartialAnimationNode = chest;
			nodes.m_ForcePunchCarryPartialAnimationNode = chest;
			nodes.m_FreezeMineThrowPartialAnimNode = hips;
			nodes.m_BlackHoleLaunchNode = Kit.Obj("BlackHoleLaunchNode", chest).transform;
			nodes.m_BlackHoleLaunchNode.localPosition = new Vector3(0, 0, 0.6f);
			nodes.m_ForcepunchparticleNode = Kit.Obj("ForcePunchParticle", wrist, false).transform;
			nodes.m_ForcepunchExplosionparticleNode = Kit.Obj("ForcePunchExplosion", wrist, false).transform;
			nodes.m_KaalAssSpark = Kit.Obj("KaalAssSpark", hips, false).transform;
			return obj;
		}

		static void Event(Animation animation, string clip, float time, string function)
		{
			animation[clip].clip.AddEvent(new AnimationEvent { time = time, functionName = function });
		}

		/// <summary>
		/// The race HUD, seen through its own camera far below the level: quit and restart (single player
		/// only), three gadget slots, and the exit overlay with its question and yes / no; the level's
		/// objective and countdown.
		/// </summary>
		static GameObject HUD(string name)
		{
			GameObject root = new GameObject(name);
			root.tag = "TAG_HUD";
			root.layer = HUDLayer;
			root.transform.position = new Vector3(0, -1000, 0);
			Camera camera = OverlayCamera(root.transform, HUDLayer, 2);
			// InputHandler before UIInputHandler: it reads the release on the frame after it.
			InputHandler input = Kit.Add<InputHandler>(root);
			input.m_HUDCamera = camera;
			Kit.Add<UIInputHandler>(root).m_Camera = camera;
			HUD_Gadgets gadgets = Kit.Add<HUD_Gadgets>(root);

			HUDButton(root.transform, "Quit", "HUD_Quit", "QUIT", new Vector3(15, 8, 10));
			GameObject restart = HUDButton(root.transform, "Restart", "HUD_Restart", "RESTART", new Vector3(12, 8, 10));
			input.m_SinglePlayerOnlyItems = new[] { restart };
			gadgets.m_GadgetCountTexts = new TextMesh[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject slot = Kit.Obj("GadgetSlot" + (i + 1), root.transform);
				slot.transform.localPosition = new Vector3(-15 + 3 * i, -8, 10);
				HUDButton(slot.transform, "Gadget", "HUD_Gadget_Background", "GADGET " + (i + 1), Vector3.zero);
				gadgets.m_GadgetCountTexts[i] = Kit.Text(slot.transform, "GadgetCount" + (i + 1));
				gadgets.m_GadgetCountTexts[i].transform.localPosition = new Vector3(0, -1, 0);
			}

			input.m_ExitScreen = At(Kit.Obj("ExitScreen", root.transform), 0, 0, 10);
			input.m_ExitText = Kit.Text(input.m_ExitScreen.transform, "ExitText", "QUIT THE RACE?").gameObject;
			input.m_RestartText = Kit.Text(input.m_ExitScreen.transform, "RestartText", "RESTART THE RACE?").gameObject;
			input.m_ExitText.transform.localPosition = input.m_RestartText.transform.localPosition = new Vector3(0, 3, 0);
			HUDButton(input.m_ExitScreen.transform, "ButtonYes", "HUD_GameInterrupt_ButtonYes", "YES", new Vector3(-3, -3, 0));
			HUDButton(input.m_ExitScreen.transform, "ButtonNo", "HUD_GameInterrupt_ButtonNo", "NO", new Vector3(3, -3, 0));

			GameObject objective = Kit.Obj("ObjectiveScreen", root.transform);
			objective.layer = ObjectiveLayer;
			ObjectiveScreen objectiveScreen = Kit.Add<ObjectiveScreen>(objective);
			objectiveScreen.m_Camera = OverlayCamera(objective.transform, ObjectiveLayer, 4);
			objectiveScreen.m_ObjectiveMessage = Kit.Text(objective.transform, "ObjectiveMessage");
			objectiveScreen.m_ObjectiveMessage.transform.localPosition = new Vector3(0, 5, 10);
			return root;
		}

		/// <summary>
		/// A HUD button: a group with IsHUDElementPressed (its pressed and normal looks) holding the
		/// collider InputHandler knows by name.
		/// </summary>
		static GameObject HUDButton(Transform parent, string group, string name, string label, Vector3 position)
		{
			GameObject obj = Kit.Obj(group, parent);
			obj.transform.localPosition = position;
			IsHUDElementPressed pressed = Kit.Add<IsHUDElementPressed>(obj);
			pressed.m_ActiveState = Kit.Quad("Pressed", obj.transform, false);
			pressed.m_InactiveState = Kit.Quad("Normal", obj.transform);
			GameObject button = Kit.Quad(name, obj.transform);
			button.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
			Kit.Text(button.transform, "Label", label);
			return obj;
		}

		/// <summary>A score card button (ScoreCard raycasts its own layer and knows the button by name).</summary>
		static Button LevelButton(Transform parent, string name, float x, float y)
		{
			GameObject obj = At(Kit.Quad(name, parent), x, y, 10);
			obj.tag = "GUI_Button";
			obj.AddComponent<BoxCollider>().size = new Vector3(4, 1.5f, 0.2f);
			Kit.Text(obj.transform, "Label", name);
			return Kit.Add<Button>(obj);
		}

		/// <summary>An orthographic camera showing one layer, looking along +z at what lies 10 ahead of parent.</summary>
		static Camera OverlayCamera(Transform parent, int layer, float depth)
		{
			GameObject obj = Kit.Obj("Camera", parent);
			Camera camera = obj.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10;
			camera.cullingMask = 1 << layer;
			camera.depth = depth;
			return camera;
		}

		static GameObject At(GameObject obj, float x, float y, float z)
		{
			obj.transform.localPosition = new Vector3(x, y, z);
			return obj;
		}

		static TextMesh Text(Transform parent, string name, float x, float y)
		{
			TextMesh text = Kit.Text(parent, name);
			text.transform.localPosition = new Vector3(x, y, 0);
			return text;
		}

		/// <summary>The online opponent left: OpponentDisconnected says how, then removes the message.</summary>
		static GameObject OpponentDisconnectMessage()
		{
			GameObject obj = Message("Opponent_Disconnect_Message", "OPPONENT DISCONNECTED");
			MenuScene.Set(Kit.Add<OpponentDisconnected>(obj), "message", obj.GetComponentInChildren<TextMesh>());
			return obj;
		}

		/// <summary>A message shown over the race (the online opponent left, the connection was lost).</summary>
		static GameObject Message(string name, string text)
		{
			GameObject obj = new GameObject(name);
			obj.layer = HUDLayer;
			obj.transform.position = new Vector3(0, -1000, 10);
			Kit.Text(obj.transform, "Message", text);
			return obj;
		}
	}
}
