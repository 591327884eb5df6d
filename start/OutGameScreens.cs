using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using OutGame.UI;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The lists that the prefabs of the avatar/inventory, smelting (equipment and gem), elixir and
	/// skill screens and of their popups held: rows of item slots, tabs and pages, stats and text
	/// rows. OutGameScene.Build calls Build once its blanks are filled; each list left empty gets its
	/// children (filled the same way in turn):
	/// - an item that tells its siblings apart by an enum field (a tab's page type, an inventory
	///   tab's type) gets one child a value, in the enum's order (the code indexes these lists by
	///   the value); a stats row (an ability) one a stat of stats_; the inventory tabs switch their
	///   pages through a toggle group;
	/// - the equipment slots of the avatar, one a slot of each equipment type (rings and earrings
	///   have two);
	/// - a list of a page or content base type, one child of each concrete kind derived from it
	///   (the smelting pages and the result pages in SmeltEquipmentItemPageType order);
	/// - the inventory pages, one an ItemInventoryType; the elixirs and the skills, one a row of
	///   their table; rows of a scroll list, Rows of PerRow slots; any other list, Texts children.
	/// Children of a list whose owner has a UIWrapContent go under it, named in index order.
	/// </summary>
	public static class OutGameScreens
	{
		/// <summary>Rows that a scroll list reuses.</summary>
		public const int Rows = 4;
		/// <summary>Slots in a row (the inventory's horizon_count_).</summary>
		public const int PerRow = 5;
		/// <summary>Rows of any other list (texts, materials, prices, slots).</summary>
		public const int Texts = 6;
		/// <summary>The toggle group of the inventory tabs.</summary>
		public const int InventoryTabGroup = 10;
		/// <summary>The stats a stats row list shows, one a row (the avatar's and the elixir's).</summary>
		static readonly AbilityType[] stats_ =
		{
			AbilityType.PhysicalPower, AbilityType.MagicalPower, AbilityType.FixedDefence, AbilityType.MaxHp,
			AbilityType.CriticalChance, AbilityType.AccuracyChance,
		};

		static readonly Type[] screens_ =
		{
			typeof(AvatarPageUI), typeof(UpgradeItemPageUI), typeof(UpgradeGemPageUI), typeof(ElixirPageUI), typeof(SkillPageUI),
			typeof(AutoEquipPopupUI), typeof(ItemResultPopupUI), typeof(ElixirLimitbreakLevelUpPopupUI),
		};

		public static void Build(GameObject root)
		{
			foreach (Type type in screens_)
			{
				Component screen = root.GetComponentInChildren(type, true);
				if (null != screen)
					Lists(screen.gameObject);
			}
			LevelResultGraph(root.GetComponentInChildren<ItemResult_PageListItemLevelPageUI>(true));
		}

		/// <summary>
		/// The item result level page's own FSM and graph, in its plainest form: the level label
		/// shows curr_level + loop_count and the bar end_exp_rate, every frame, so each Show ends
		/// with the new level and exp rate shown.
		/// </summary>
		static void LevelResultGraph(ItemResult_PageListItemLevelPageUI page)
		{
			var level_ui = (ItemResult_LevelPageLevelUI)Structure.Get(page, "level_ui_");
			var label = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = ((Component)Structure.Get(level_ui, "curr_level_label_")).gameObject };
			var bar = new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = ((Component)Structure.Get(level_ui, "progress_bar_")).gameObject };
			Structure.Set(page, "fsm_", Structure.Fsm(page.gameObject, new FsmGraph().State("End",
				FsmGraph.New<IntOperator>(a => { a.integer1 = new FsmInt("curr_level"); a.integer2 = new FsmInt("loop_count"); a.storeResult = new FsmInt("level"); a.everyFrame = true; }),
				FsmGraph.New<ConvertIntToString>(a => { a.intVariable = new FsmInt("level"); a.stringVariable = new FsmString("level_text"); a.format = "#,##0"; a.everyFrame = true; }),
				FsmGraph.New<NGUISetLabelValue>(a => { a.labelObject = label; a.value = new FsmString("level_text"); a.everyFrame = true; }),
				FsmGraph.New<NGUISetProgressBarValue>(a => { a.progressbarObject = bar; a.value = new FsmFloat("end_exp_rate"); a.everyFrame = true; }))));
		}

		static void Lists(GameObject screen)
		{
			var pending = new Queue<MonoBehaviour>(screen.GetComponentsInChildren<MonoBehaviour>(true));
			while (pending.Count > 0)
			{
				MonoBehaviour owner = pending.Dequeue();
				foreach (FieldInfo field in ListFields(owner.GetType()))
				{
					var list = field.GetValue(owner) as IList;
					if (null != list && list.Count > 0)
						continue;

					Type item_type = field.FieldType.GetGenericArguments()[0];
					IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item_type));
					foreach (Component item in Items(owner, field.Name, item_type))
					{
						items.Add(item);
						FillBlanks.Fill(item.gameObject);
						foreach (MonoBehaviour child in item.GetComponentsInChildren<MonoBehaviour>(true))
							pending.Enqueue(child);
					}
					field.SetValue(owner, items);
				}
			}
		}

		static IEnumerable<Component> Items(Component owner, string field_name, Type item_type)
		{
			GameObject parent = WrapParent(owner);
			var items = new List<Component>();

			if (typeof(Avatar_AvatarEquipSlotListItemUI) == item_type)
			{
				for (EquipmentItemType type = 0; type < EquipmentItemType.Max; ++type)
				{
					for (int slot = 0; slot < type.GetCountOfSlot(); ++slot)
					{
						Component item = New(parent, item_type, items.Count);
						Structure.Set(item, "type_", type);
						Structure.Set(item, "slot_index_", slot);
						items.Add(item);
					}
				}
				return items;
			}

			List<Type> kinds = Kinds(item_type).ToList();
			if (kinds.Count > 0)
			{
				foreach (Type kind in kinds)
					items.Add(New(parent, kind, items.Count));
				return items;
			}

			FieldInfo identity = Identity(item_type);
			if (null != identity)
			{
				IEnumerable<object> values = typeof(AbilityType) == identity.FieldType ? stats_.Cast<object>() : Values(identity.FieldType);
				foreach (object value in values)
				{
					Component item = New(parent, item_type, items.Count);
					identity.SetValue(item, value);
					items.Add(item);
				}
				// The inventory tabs switch their pages through a toggle group (SelectTab sets it).
				foreach (Avatar_InventoryTabListItemUI tab in items.OfType<Avatar_InventoryTabListItemUI>())
				{
					var toggle = tab.gameObject.AddComponent<UIToggle>();
					toggle.group = InventoryTabGroup;
					toggle.onChange.Add(new EventDelegate(tab.ChangeTab));
				}
				return items;
			}

			int count = Texts;
			if (typeof(Avatar_InventoryPageListItemUI) == item_type)
				count = (int)ItemInventoryType.Max;
			else if (typeof(Elixir_ElixirListItemUI) == item_type)
				count = TableRows("elixir");
			else if (typeof(Skill_SkillInfoListItemUI) == item_type)
				count = TableRows("skill");
			else if (field_name.StartsWith("group_", StringComparison.Ordinal))
				count = Rows;
			else if (item_type.Name.EndsWith("GroupUI", StringComparison.Ordinal) || owner.GetType().Name.EndsWith("GroupUI", StringComparison.Ordinal))
				count = PerRow;
			for (int i = 0; i < count; ++i)
				items.Add(New(parent, item_type, i));
			return items;
		}

		/// <summary>
		/// One item a row of the table: the elixir list refreshes every item it holds, so it holds
		/// no more than the slot's elixirs; the skill list can't be scrolled here, so it holds them all.
		/// </summary>
		static int TableRows(string name)
		{
			var table = Resources.Load<TextAsset>("Table/" + name);
			string text = null == table ? string.Empty : table.text;
			string row = "<" + name + "_data";
			int count = 0;
			for (int at = text.IndexOf(row, StringComparison.Ordinal); at >= 0; at = text.IndexOf(row, at + 1, StringComparison.Ordinal))
				++count;
			return count;
		}

		static Component New(GameObject parent, Type type, int index)
		{
			return Structure.Child(parent, string.Format("{0}_{1:D2}", type.Name, index)).AddComponent(type);
		}

		/// <summary>
		/// The lists that read their wrap content's real indexes as they come (0, 1, 2...): a
		/// horizontal scroll view holds their UIWrapContent. The other scroll lists negate them,
		/// as a vertical list gives them (a wrap content with no scroll view above it lays out
		/// vertically).
		/// </summary>
		static readonly Type[] horizontal_ =
		{
			typeof(UpgradeItem_EnhancePageMaterialItemViewMaterialListUI), typeof(UpgradeItem_EnhancePageMaterialItemViewProtectListUI),
		};

		/// <summary>A scroll list's rows are the children of its UIWrapContent; other lists hold their own.</summary>
		static GameObject WrapParent(Component owner)
		{
			UIWrapContent wrap = null;
			UIScrollView scroll = null;
			foreach (FieldInfo field in AllFields(owner.GetType()))
			{
				if (typeof(UIWrapContent) == field.FieldType)
					wrap = field.GetValue(owner) as UIWrapContent;
				else if (typeof(UIScrollView) == field.FieldType)
					scroll = field.GetValue(owner) as UIScrollView;
			}
			if (null == wrap)
				return owner.gameObject;

			if (null != scroll && horizontal_.Contains(owner.GetType()))
			{
				scroll.movement = UIScrollView.Movement.Horizontal;
				wrap.transform.SetParent(scroll.transform, false);
			}
			return wrap.gameObject;
		}

		/// <summary>The concrete kinds derived from an item type (a page or content base), in SmeltEquipmentItemPageType order where they name a page.</summary>
		static IEnumerable<Type> Kinds(Type item_type)
		{
			string[] pages = Enum.GetNames(typeof(SmeltEquipmentItemPageType));
			return item_type.Assembly.GetTypes()
				.Where(t => item_type.IsAssignableFrom(t) && item_type != t && false == t.IsAbstract && false == t.IsGenericTypeDefinition)
				.OrderBy(t => Array.FindIndex(pages, p => t.Name.Contains(p + "Page", StringComparison.Ordinal)))
				.ThenBy(t => t.Name, StringComparer.Ordinal);
		}

		/// <summary>The item's own serialized enum field left at an invalid (negative) value: what tells siblings apart.</summary>
		static FieldInfo Identity(Type item_type)
		{
			// A bare instance holds the field initializers' values (no object, no messages).
			object blank = Activator.CreateInstance(item_type);
			foreach (FieldInfo field in AllFields(item_type))
			{
				if (field.FieldType.IsEnum && null != field.GetCustomAttribute<SerializeField>() && Convert.ToInt64(field.GetValue(blank)) < 0)
					return field;
			}
			return null;
		}

		/// <summary>The values of an enum from 0 up to its Max, each once.</summary>
		static IEnumerable<object> Values(Type enum_type)
		{
			long max = Enum.IsDefined(enum_type, "Max") ? Convert.ToInt64(Enum.Parse(enum_type, "Max")) : long.MaxValue;
			return Enum.GetValues(enum_type).Cast<object>()
				.Where(v => Convert.ToInt64(v) >= 0 && Convert.ToInt64(v) < max)
				.GroupBy(v => Convert.ToInt64(v)).Select(g => g.First());
		}

		static IEnumerable<FieldInfo> ListFields(Type type)
		{
			return AllFields(type).Where(f =>
				(f.IsPublic || null != f.GetCustomAttribute<SerializeField>())
				&& f.FieldType.IsGenericType && typeof(List<>) == f.FieldType.GetGenericTypeDefinition()
				&& typeof(Component).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]));
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; null != t && typeof(MonoBehaviour) != t; t = t.BaseType)
			{
				if (t.Assembly != typeof(Utility.MonoObject).Assembly)
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (false == f.IsInitOnly && false == f.IsNotSerialized)
						yield return f;
				}
			}
		}
	}
}
