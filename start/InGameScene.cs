using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common;
using Common.UI;
using HutongGames.PlayMaker;
using InGame;
using InGame.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The InGame scene (a dungeon stage): the manager, the scene FSM (Ready, Play, Result), the
	/// stage rule with its states, the game page and result popups, the object tagged GameRoot
	/// that holds the actors, attacks, effects and rewards, the per-battle managers and systems,
	/// the camera rig, the finish flag and the shared UI. Beside it, one map sub-scene per
	/// scene_name of the stage table, with its spawn points; and the prefabs (actors,
	/// controllers, parts, attacks, effects, the reward) registered in the asset catalogs under
	/// the paths the tables name.
	/// </summary>
	public static class InGameScene
	{
		/// <summary>Registers the map scenes the stage table names.</summary>
		public static void RegisterMaps()
		{
			foreach (string scene_name in MapSceneNames())
			{
				string name = scene_name;
				SceneRegistry.Register(name, () => BuildMap(name));
			}
		}

		// ---- the InGame scene ----

		public static void Build()
		{
			InGamePrefabs.Register();

			var root = new GameObject("InGame");
			root.AddComponent<InGameManager>();

			var fsm = root.AddComponent<InGame.FSM.InGameFSM>();
			var fsm_states = Child(root, "FSM");
			States(fsm, "state_machine_",
				fsm_states.AddComponent<InGame.FSM.ReadyState>(),
				fsm_states.AddComponent<InGame.FSM.PlayState>(),
				fsm_states.AddComponent<InGame.FSM.ResultState>());

			var rule = root.AddComponent<InGameRule>();
			var rule_states = Child(rule.gameObject, "Rule");
			var rule_play = rule_states.AddComponent<InGame.Rule.PlayState>();
			var tutorial_play = rule_states.AddComponent<InGame.Rule.TutorialPlayState>();
			States(rule, "state_machine_",
				rule_states.AddComponent<InGame.Rule.ReadyState>(),
				rule_play,
				rule_states.AddComponent<InGame.Rule.ResultState>(),
				tutorial_play,
				rule_states.AddComponent<InGame.Rule.TutorialResultState>());

			// The parent of every actor, attack, effect and reward of the battle.
			var game_root = Child(root, "GameRoot");
			game_root.tag = "GameRoot";

			BuildSystems(root);
			var camera_object = BuildCamera(root);
			var targeting = Child<ActorTargetingSystem>(root, "ActorTargetingSystem");
			Set(targeting, "game_camera_", camera_object);
			// How far, in degrees, from the swipe's direction a monster may stand to be taken as the target.
			Set(targeting, "angle", 45f);

			BuildFinishFlag(root);
			var finish = BuildFinishPoint(root);
			Set(rule_play, "finish_object_", finish);
			Set(tutorial_play, "finish_object_", finish);

			BuildUI(root, camera_object);

			GameObject[] shared =
			{
				Scenes.BuildMessageBox(), Scenes.BuildFadeInOut(), BuildPause(), BuildStageNotice(),
				BuildNotice<MaxInventoryNoticeUI>(), BuildNotice<CompleteQuestNoticeUI>(),
				BuildNotice<AvatarLevelUpNoticeUI>(), BuildNotice<BattlePowerNoticeUI>(),
			};

			FillBlanks.Fill(root);
			FillBlanks.Fill(shared);
		}

		static void BuildSystems(GameObject root)
		{
			Child<ActorManager>(root, "ActorManager");
			Child<ActorControllerManager>(root, "ActorControllerManager");
			Child<TimeManager>(root, "TimeManager");

			var attacks = Child<AttackManager>(root, "AttackManager");
			Set(attacks, "spawn_pool_", Child<PathologicalGames.SpawnPool>(attacks.gameObject, "AttackPool"));

			var rewards = Child<MonsterRewardManager>(root, "MonsterRewardManager");
			Set(rewards, "spawn_pool_", Child<PathologicalGames.SpawnPool>(rewards.gameObject, "RewardPool"));
			Set(rewards, "reward_prefab_", InGamePrefabs.reward);

			var effects = Child<EffectManager>(root, "EffectManager");
			Set(effects, "spawn_pool_", Child<PathologicalGames.SpawnPool>(effects.gameObject, "EffectPool"));

			Child<SkillSystem>(root, "SkillSystem");
			Child<ComboSystem>(root, "ComboSystem");
			Child<PotionSystem>(root, "PotionSystem");
			Child<PlayRecordSystem>(root, "PlayRecordSystem");

			var tutorial = Child<TutorialSystem>(root, "TutorialSystem");
			Set(tutorial, "fsm_", Fsm(tutorial.gameObject, InGameResults.TutorialGraph()));
		}

		/// <summary>
		/// The camera rig: one CameraObject (its camera is Camera.main) shared by the camera
		/// controllers and the targeting system; the controllers by CameraControllerType.
		/// </summary>
		static InGame.CameraObject BuildCamera(GameObject root)
		{
			var camera_object = Child<InGame.CameraObject>(root, "CameraObject");
			var camera = Child<Camera>(camera_object.gameObject, "Camera");
			camera.tag = "MainCamera";
			Set(camera_object, "target_camera_", camera);

			var manager = Child<CameraControllerManager>(root, "CameraControllerManager");
			Set(manager, "camera_object_", camera_object);

			var third_person = Child<ThirdPersonCameraControllerImpl>(manager.gameObject, "ThirdPersonCameraController");
			Child<ThirdPersonCameraTargeting>(third_person.gameObject, "Targeting");
			var stage_clear = Child<StageClearResultCameraControllerImpl>(manager.gameObject, "StageClearResultCameraController");
			Child<StageClearResultCameraPositioning>(stage_clear.gameObject, "Positioning");
			List<CameraControllerImpl>(manager, "controller_list_", third_person, stage_clear);
			return camera_object;
		}

		/// <summary>The flag at the stage's end point, shown from the start.</summary>
		static void BuildFinishFlag(GameObject root)
		{
			var flag = Child<FinishFlagObject>(root, "FinishFlagObject");
			flag.gameObject.AddComponent<Animation>();
			List<Renderer>(flag, "renderer_list_", Child<MeshRenderer>(flag.gameObject, "Flag"));
		}

		/// <summary>The finish point the rule shows once the monsters are dead: the player touching it clears the stage.</summary>
		static GameObject BuildFinishPoint(GameObject root)
		{
			var point = Child(root, "FinishPoint");
			var area = point.AddComponent<SphereCollider>();
			area.isTrigger = true;
			area.radius = 1.5f;
			point.tag = "Finish";
			point.SetActive(false);
			return point;
		}

		static InGameUI BuildUI(GameObject root, InGame.CameraObject camera_object)
		{
			var ui = Child<InGameUI>(root, "InGameUI");

			var pages = Child<InGame.UI.PageUIManager>(ui.gameObject, "PageUIManager");
			var game_page = Child<GamePageUI>(pages.gameObject, "GamePageUI");
			List<InGame.UI.PageUI>(pages, "temp_page_ui_list_", game_page);
			BuildGamePage(game_page);

			var popups = Child<InGame.UI.PopupUIManager>(ui.gameObject, "PopupUIManager");
			List<InGame.UI.PopupUI>(popups, "temp_popup_ui_list_",
				ResultPopup<DailyDungeonClearPopupUI>(popups),
				ResultPopup<EliteDungeonClearPopupUI>(popups),
				ResultPopup<InfinityDungeonClearPopupUI>(popups),
				ResultPopup<NormalDungeonClearPopupUI>(popups),
				ResultPopup<StageClearRewardPopupUI>(popups),
				ResultPopup<StageFailPopupUI>(popups),
				BuildTutorialPopup(popups));

			Set(ui, "page_ui_list_", pages);
			Set(ui, "popup_ui_list_", popups);
			Set(ui, "game_camera_", Get(camera_object, "target_camera_"));
			return ui;
		}

		/// <summary>
		/// The game page: its 15 parts are blanks filled later, except the slot lists: the skill
		/// slots by slot number (1 the combo attack, 2–4 the other skills) and the HP and MP potions.
		/// </summary>
		static void BuildGamePage(GamePageUI page)
		{
			var root_object = Child(page.gameObject, "root_object");
			Set(page, "root_object_", root_object);

			var skills = Child<Game_SkillListUI>(root_object, "skill_slot_list_ui");
			Set(page, "skill_slot_list_ui_", skills);
			var slots = new List<Game_SkillSlotUI>();
			for (int slot_number = 1; slot_number <= 4; ++slot_number)
			{
				var slot = Child<Game_SkillSlotUI>(skills.gameObject, "SkillSlot_" + slot_number);
				Set(slot, "slot_number_", slot_number);
				slots.Add(slot);
			}
			Set(skills, "skill_slot_ui_", slots);

			var potions = Child<Game_PotionSlotUI>(root_object, "potion_slot_ui");
			Set(page, "potion_slot_ui_", potions);
			var hp = Child<Game_PotionItemUI>(potions.gameObject, "HpPotion");
			Set(hp, "potion_type_", ConsumableItemType.HpPotion);
			var mp = Child<Game_PotionItemUI>(potions.gameObject, "MpPotion");
			Set(mp, "potion_type_", ConsumableItemType.MpPotion);
			List(potions, "potion_slot_item_ui_list_", hp, mp);

			// One touch area a kind: a drag scrolls the camera, a swipe toward a monster retargets.
			Set(Child<Game_TouchEventGeneratorUI>(root_object, "ScrollTouch"), "event_type_", TouchEventType.Scroll);
			Set(Child<Game_TouchEventGeneratorUI>(root_object, "TargetingTouch"), "event_type_", TouchEventType.Targeting);

			// Damage numbers: a few items, each with one look a damage type.
			var damage_seq = Child<Game_DamageSeqUI>(root_object, "damage_seq_ui");
			Set(page, "damage_seq_ui_", damage_seq);
			var damage_items = new List<Game_DamageSeqItemUI>();
			for (int i = 0; i < 8; ++i)
			{
				var item = Child<Game_DamageSeqItemUI>(damage_seq.gameObject, "DamageSeqItem_" + i);
				var types = new List<Game_DamageSeqItemTypeUI>();
				foreach (ActorDamageType type in Enum.GetValues(typeof(ActorDamageType)))
				{
					var type_ui = Child<Game_DamageSeqItemTypeUI>(item.gameObject, type.ToString());
					Set(type_ui, "damage_type_", type);
					types.Add(type_ui);
				}
				Set(item, "item_type_ui_list_", types);
				damage_items.Add(item);
			}
			Set(damage_seq, "seq_item_list_", damage_items);

			// Potion recovery numbers: the same, a look a potion type.
			var potion_seq = Child<Game_PotionSeqUI>(root_object, "potion_seq_ui");
			Set(page, "potion_seq_ui_", potion_seq);
			var potion_items = new List<Game_PotionSeqItemUI>();
			for (int i = 0; i < 4; ++i)
			{
				var item = Child<Game_PotionSeqItemUI>(potion_seq.gameObject, "PotionSeqItem_" + i);
				var hp_ui = Child<Game_PotionSeqItemTypeUI>(item.gameObject, "HpPotion");
				Set(hp_ui, "consumable_type_", ConsumableItemType.HpPotion);
				var mp_ui = Child<Game_PotionSeqItemTypeUI>(item.gameObject, "MpPotion");
				Set(mp_ui, "consumable_type_", ConsumableItemType.MpPotion);
				List(item, "potion_type_ui_list_", hp_ui, mp_ui);
				potion_items.Add(item);
			}
			Set(potion_seq, "seq_item_list_", potion_items);

			var combo = Child<Game_ComboNoticeUI>(root_object, "combo_notice_ui");
			Set(page, "combo_notice_ui_", combo);
			var seq = Child(combo.gameObject, "seq_obj");
			Set(combo, "seq_obj_", seq);
			Set(combo, "fsm_", Fsm(combo.gameObject, NoticeGraph("seq_obj", 1.0f)));
			seq.SetActive(false);
		}

		static T ResultPopup<T>(Component parent) where T : InGame.UI.PopupUI
		{
			var popup = Child<T>(parent.gameObject, typeof(T).Name);
			var root_object = Child(popup.gameObject, "root_object");
			Set(popup, "root_object_", root_object);
			Set(popup, "disable_obj_", Child(popup.gameObject, "disable_obj"));
			Set(popup, "fsm_", Fsm(popup.gameObject, PopupGraph(null, "OnFinishClose")));
			root_object.SetActive(false);
			return popup;
		}

		/// <summary>The tutorial popup: one page object a name the tutorial graph shows.</summary>
		static TutorialPopupUI BuildTutorialPopup(Component parent)
		{
			var popup = Child<TutorialPopupUI>(parent.gameObject, "TutorialPopupUI");
			var root_object = Child(popup.gameObject, "root_object");
			Set(popup, "root_object_", root_object);
			var pages = InGameResults.TutorialPageNames.Select(name => Child(root_object, name)).ToArray();
			List(popup, "page_object_list_", pages);
			root_object.SetActive(false);
			return popup;
		}

		/// <summary>The pause menu: its buttons under a hidden root_object.</summary>
		static GameObject BuildPause()
		{
			var go = new GameObject("PauseUI");
			var pause = go.AddComponent<PauseUI>();
			Set(pause, "fsm_", Fsm(go, PopupGraph()));
			var root_object = Child(go, "root_object");
			Set(pause, "root_object_", root_object);
			foreach (string button in new[] { "Inventory", "MainView", "TryGame" })
				Child<UIButton>(root_object, button + "Button");
			root_object.SetActive(false);
			return go;
		}

		static GameObject BuildStageNotice()
		{
			var go = new GameObject("StageNoticeUI");
			var notice = go.AddComponent<StageNoticeUI>();
			var obj = Child(go, "obj");
			Set(notice, "obj_", obj);
			Set(notice, "stage_name_label_", Child<UILabel>(obj, "stage_name_label"));
			return go;
		}

		/// <summary>A notice: its obj_ shown for two seconds by OPEN_SEQ / OPEN_START_SEQ.</summary>
		static GameObject BuildNotice<T>() where T : Component
		{
			var go = new GameObject(typeof(T).Name);
			var notice = go.AddComponent<T>();
			Set(notice, "fsm_", Fsm(go, NoticeGraph("root_object", 2.0f)));
			var obj = Child(go, "obj");
			Set(notice, "obj_", obj);
			obj.SetActive(false);
			return go;
		}

		// ---- the stage maps ----

		/// <summary>The map scene names of the stage table.</summary>
		public static IEnumerable<string> MapSceneNames()
		{
			return Table("stage").Elements().Select(e => (string)e.Attribute("scene_name"))
				.Where(n => false == string.IsNullOrEmpty(n)).Distinct().ToList();
		}

		/// <summary>
		/// A stage map: the walkable plane (A*) and the MapSpawnManager with its points: the
		/// player's start and end groups of the stages on this map (index Player = 0), and one
		/// monster group a zone (group Monster1 + zone) with a point for each monster the zone can
		/// hold, the zones laid out along the way from the start to the end.
		/// </summary>
		public static void BuildMap(string scene_name)
		{
			var root = new GameObject(scene_name);
			root.AddComponent<AstarPath>();

			var stages = Table("stage").Elements().Where(e => (string)e.Attribute("scene_name") == scene_name).ToList();
			var monster_counts = Table("stage_monster").Elements()
				.GroupBy(e => (int)e.Attribute("id"))
				.ToDictionary(g => g.Key, g => g.Sum(e => (int)e.Attribute("monster_count")));

			var manager = Child<MapSpawnManager>(root, "MapSpawnManager");
			var points = new List<MapSpawnPoint>();
			var player_groups = new SortedSet<int>(stages.Select(e => (int)e.Attribute("start_spawn_group_id")));
			var end_groups = new SortedSet<int>(stages.Select(e => (int)e.Attribute("end_spawn_group_id")));

			foreach (int group in player_groups)
				points.Add(Point(manager, ActorType.Player, group, new Vector3(0, 0, 0)));

			// The zones' points: zone n's monsters side by side, 12 units further along for each zone.
			int zones = 0;
			for (int zone = 0; zone < 8; ++zone)
			{
				int count = 0;
				foreach (var stage in stages)
				{
					var group_id = stage.Attribute("zone_monster_group_id_" + (zone + 1));
					int monsters;
					if (null != group_id && monster_counts.TryGetValue((int)group_id, out monsters))
						count = Math.Max(count, monsters);
				}
				if (0 == count)
					break;

				zones = zone + 1;
				for (int i = 0; i < count; ++i)
					points.Add(Point(manager, ActorType.Monster, (int)ActorSpawnGroupID.Monster1 + zone, new Vector3((i - (count - 1) * 0.5f) * 2.0f, 0, 12.0f * (zone + 1))));
			}

			foreach (int group in end_groups)
			{
				if (false == player_groups.Contains(group))
					points.Add(Point(manager, ActorType.Player, group, new Vector3(0, 0, 12.0f * (zones + 1))));
			}

			Set(manager, "spawn_point_list_", points);
		}

		static MapSpawnPoint Point(MapSpawnManager manager, ActorType type, int group_id, Vector3 position)
		{
			var point = Child<MapSpawnPoint>(manager.gameObject, string.Format("{0}_{1}_{2}", type, group_id, manager.transform.childCount));
			point.actorType = type;
			point.groupID = group_id;
			point.transform.position = position;
			return point;
		}

		/// <summary>A game table as its file has it (Resources/Table/name.xml).</summary>
		public static XElement Table(string name)
		{
			var asset = Resources.Load<TextAsset>("Table/" + name);
			return XDocument.Parse(asset.text).Root;
		}
	}
}
