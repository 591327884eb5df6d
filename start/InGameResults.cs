using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using InGame;
using InGame.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The results and the tutorial of the InGame scene (what the prefabs held): the result popups'
	/// slot lists (rewards, the elite dungeon's grade stars and clear types), and the tutorial: the
	/// TutorialSystem's graph, its pages in the tutorial popup, each with the guide that closes it.
	/// Runs inside the InGame scene build, after InGameScene.Build.
	/// </summary>
	public static class InGameResults
	{
		/// <summary>The reward slots of a result popup.</summary>
		public const int RewardSlots = 6;

		/// <summary>The page of the tutorial popup shown once the tutorial stage is over.</summary>
		public const string FinishPage = "Finish";

		/// <summary>The pages of the tutorial popup, in the order the tutorial graph shows them.</summary>
		public static readonly string[] TutorialPageNames = { "Move", "Attack", "Skill", "Potion" };

		public static void Build()
		{
			GameObject root = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(g => g.name == "InGame");
			if (null == root)
				return;

			var made = new List<GameObject>();
			foreach (var list in root.GetComponentsInChildren<StageClearReward_RewardInfoListUI>(true))
				made.AddRange(Slots<StageClearReward_RewardInfoListItemUI>(list, "item_ui_list_", RewardSlots));
			foreach (var list in root.GetComponentsInChildren<NormalDungeonClear_RewardInfoListUI>(true))
				made.AddRange(Slots<NormalDungeonClear_RewardInfoListItemUI>(list, "item_ui_list_", RewardSlots));
			foreach (var list in root.GetComponentsInChildren<EliteDungeonClear_RewardInfoUI>(true))
				made.AddRange(Slots<EliteDungeonClear_RewardUI>(list, "reward_ui_list_", RewardSlots));
			foreach (var list in root.GetComponentsInChildren<DailyDungeonClear_RewardInfoUI>(true))
				made.AddRange(Slots<DailyDungeonClear_RewardUI>(list, "reward_ui_list_", RewardSlots));
			foreach (var list in root.GetComponentsInChildren<InfinityDungeonClear_RewardInfoUI>(true))
				made.AddRange(Slots<InfinityDungeonClear_RewardUI>(list, "reward_ui_list_", RewardSlots));

			// The elite grade: a star a clear type (Clear, PlayTime, MinHpRate), lit or dimmed, and
			// the clear types' descriptions in flag order.
			foreach (var info in root.GetComponentsInChildren<EliteDungeonClear_ClearInfoUI>(true))
			{
				foreach (var star in Slots<EliteDungeonClear_ClearUI>(info, "clear_ui_list_", 3))
				{
					var clear = star.GetComponent<EliteDungeonClear_ClearUI>();
					Set(clear, "on_obj_", Mark(star, "on", "*"));
					Set(clear, "off_obj_", Mark(star, "off", "-"));
					made.Add(star);
				}
			}
			foreach (var info in root.GetComponentsInChildren<EliteDungeonClear_TypeInfoUI>(true))
				made.AddRange(Slots<EliteDungeonClear_TypeUI>(info, "type_ui_list_", 3));

			foreach (var popup in root.GetComponentsInChildren<TutorialPopupUI>(true))
				made.AddRange(TutorialPages(popup));

			FillBlanks.Fill(made.ToArray());
		}

		/// <summary>count slot objects (each with a T) under owner, its list field set to them; none if it has some.</summary>
		static List<GameObject> Slots<T>(Component owner, string field_name, int count) where T : Component
		{
			var made = new List<GameObject>();
			var list = (List<T>)Get(owner, field_name);
			if (null != list && list.Count > 0)
				return made;

			var items = new List<T>();
			for (int i = 0; i < count; ++i)
			{
				var item = Child<T>(owner.gameObject, typeof(T).Name + "_" + i);
				items.Add(item);
				made.Add(item.gameObject);
			}
			Set(owner, field_name, items);
			return made;
		}

		/// <summary>A star's lit or dimmed look: an object with its mark.</summary>
		static GameObject Mark(GameObject star, string name, string mark)
		{
			var go = Child(star, name);
			Child<UILabel>(go, "mark_label").text = mark;
			return go;
		}

		// ---- the tutorial ----

		/// <summary>
		/// The tutorial popup's pages (the scene's, and the closing page), each with its guide text
		/// and the guide whose skip button ends the page.
		/// </summary>
		static List<GameObject> TutorialPages(TutorialPopupUI popup)
		{
			var made = new List<GameObject>();
			var pages = (List<GameObject>)Get(popup, "page_object_list_");
			if (false == pages.Any(p => p.name == FinishPage))
			{
				var root_object = (GameObject)Get(popup, "root_object_");
				pages.Add(Child(root_object, FinishPage));
			}

			foreach (GameObject page in pages)
			{
				if (null != page.GetComponentInChildren<Tutorial_GuideUI>(true))
					continue;
				Child<UILabel>(page, "guide_label").text = page.name;
				var guide = Child<Tutorial_GuideUI>(page, "Guide");
				Set(guide, "fsm_", Fsm(guide.gameObject, GuideGraph()));
				made.Add(guide.gameObject);
			}
			return made;
		}

		/// <summary>A guide: OPEN_END_SEQ closes the tutorial popup.</summary>
		public static FsmGraph GuideGraph()
		{
			return new FsmGraph()
				.State("Idle")
				.State("End", FsmGraph.New<CloseInGamePopupUI>(a => { a.popupType = PopupUIType.Tutorial; }))
				.Transition("End", "FINISHED", "Idle")
				.Global("OPEN_END_SEQ", "End");
		}

		static ShowTutorialUI Page(string page_name, string close_event)
		{
			return FsmGraph.New<ShowTutorialUI>(a => { a.tutorialPageName = page_name; a.closeEvent = FsmEvent.GetFsmEvent(close_event); });
		}

		static ShowSkillUI Skills(bool show)
		{
			return FsmGraph.New<ShowSkillUI>(a => { a.showUI = show; });
		}

		/// <summary>
		/// The tutorial (START_TUTORIAL, sent as the tutorial stage starts loading): once the player
		/// is live, the pages Move, Attack, Skill and Potion one after another, with a short turn
		/// between two pages (the popup closes at the end of a frame, so the next opens after it);
		/// the skill and potion buttons come in with the Skill page. Nobody moves while the pages
		/// show: every actor's control starts after them; when the game is over, the Finish page, whose closing
		/// ends the tutorial (the rule's TutorialResult leaves for OutGame then). STOP_TUTORIAL stops it.
		/// </summary>
		public static FsmGraph TutorialGraph()
		{
			string[] pages = TutorialPageNames;
			var graph = new FsmGraph()
				.State("Idle")
				.State("WaitPlayer", FsmGraph.New<GetFocusPlayerActor>(a =>
				{
					a.storeFocusActorObject = new FsmObject("player");
					a.trueEvent = FsmEvent.GetFsmEvent("FOUND");
					a.everyFrame = true;
				}))
				.State("WaitLive", FsmGraph.New<CheckLiveActor>(a =>
				{
					a.actorObject = new FsmObject("player");
					a.trueEvent = FsmEvent.GetFsmEvent("LIVE");
					a.everyFrame = true;
				}))
				.State("Play", FsmGraph.New<StartControl>(a => { a.actorType = ActorType.All; }), FsmGraph.New<CheckFinishGame>(a =>
				{
					a.trueEvent = FsmEvent.GetFsmEvent("FINISH");
					a.everyFrame = true;
				}))
				.State("Finish", Page(FinishPage, "DONE"))
				.Transition("WaitPlayer", "FOUND", "WaitLive")
				.Transition("Play", "FINISH", "Finish")
				.Transition("Finish", "DONE", "Idle")
				.Global("START_TUTORIAL", "WaitPlayer")
				.Global("STOP_TUTORIAL", "Idle");

			for (int i = 0; i < pages.Length; ++i)
			{
				var actions = new List<FsmStateAction>();
				if ("Move" == pages[i] || "Skill" == pages[i])
					actions.Add(Skills("Skill" == pages[i]));
				actions.Add(Page(pages[i], "NEXT"));
				graph.State(pages[i], actions.ToArray())
					.State("After" + pages[i], FsmGraph.New<Wait>(a => { a.time = 0.3f; }))
					.Transition(pages[i], "NEXT", "After" + pages[i]);
			}
			for (int i = 0; i < pages.Length; ++i)
				graph.Transition("After" + pages[i], "FINISHED", i + 1 < pages.Length ? pages[i + 1] : "Play");
			return graph.Transition("WaitLive", "LIVE", pages[0]);
		}
	}
}
