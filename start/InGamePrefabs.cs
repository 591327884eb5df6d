using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common;
using InGame;
using UnityEngine;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The prefabs of the battle, made once and kept across scenes (as assets are), and entered in
	/// the asset catalogs under the paths the tables name:
	///   actor       the avatar's and monsters' actor_path: the ActorObject with its CharacterController
	///               (the collider tagged Player or Monster), Animator (a state a skill, the damage and
	///               death states, each calling ActorMecanimState) and the actor's PlayMakerFSM;
	///   controller  controller_path: ActorControllerObject with the control graph (InGameGraphs);
	///   part        the equipment's model_path: the model, its Renderer (with its material) on the root;
	///   attack      the paths the controller graphs create (InGameGraphs.AttackPaths): AttackObject
	///               with a trigger sphere;
	///   effect      InGameGraphs.EffectPaths: EffectObject with its ParticleSystem;
	///   reward      the RewardObject that MonsterRewardManager spawns (Coin, RedCash, ItemBox).
	/// </summary>
	public static class InGamePrefabs
	{
		static readonly Dictionary<string, GameObject> actors_ = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, GameObject> controllers_ = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, GameObject> parts_ = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, GameObject> attacks_ = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, GameObject> effects_ = new Dictionary<string, GameObject>();

		public static RewardObject reward { get; private set; }

		/// <summary>Makes the prefabs (again after EngineLoop.Reset) and enters them in the catalogs.</summary>
		public static void Register()
		{
			if (null == reward)
				Make();

			var manager = Utility.MonoSingleton<GameAssetDataManager>.instance;
			Catalog<ActorObjectAssetData>(manager, "actor_object_asset_data_", actors_);
			Catalog<ActorControllerObjectAssetData>(manager, "actor_controller_object_asset_data_", controllers_);
			Catalog<ActorPartObjectAssetData>(manager, "actor_part_object_asset_data_", parts_);
			Catalog<AttackObjectAssetData>(manager, "attack_object_asset_data_", attacks_);
			Catalog<EffectObjectAssetData>(manager, "effect_object_asset_data_", effects_);
		}

		static void Make()
		{
			actors_.Clear(); controllers_.Clear(); parts_.Clear(); attacks_.Clear(); effects_.Clear();

			foreach (XElement avatar in InGameScene.Table("avatar").Elements())
			{
				Add(actors_, (string)avatar.Attribute("actor_path"), Player);
				Add(controllers_, (string)avatar.Attribute("controller_path"), path => Controller(path, InGameGraphs.PlayerController((float)avatar.Attribute("AttackRange"))));
			}
			foreach (XElement monster in InGameScene.Table("monster").Elements())
			{
				Add(actors_, (string)monster.Attribute("actor_path"), Monster);
				Add(controllers_, (string)monster.Attribute("controller_path"), path => Controller(path, InGameGraphs.MonsterController((float)monster.Attribute("AttackRange"))));
			}
			foreach (XElement item in InGameScene.Table("equipment_item").Elements())
			{
				Add(parts_, (string)item.Attribute("model_path"), Part);
				Add(parts_, (string)item.Attribute("model_path2"), Part);
			}
			foreach (string path in InGameGraphs.AttackPaths)
				Add(attacks_, path, Attack);
			foreach (string path in InGameGraphs.EffectPaths)
				Add(effects_, path, Effect);

			reward = Reward();
		}

		static void Add(Dictionary<string, GameObject> prefabs, string path, Func<string, GameObject> make)
		{
			if (false == string.IsNullOrEmpty(path) && false == prefabs.ContainsKey(path))
				prefabs.Add(path, make(path));
		}

		/// <summary>
		/// Puts the prefabs in the catalog's list, keeping the entries of other paths, and indexes
		/// it again if the catalog is already in use.
		/// </summary>
		static void Catalog<T>(GameAssetDataManager manager, string field, Dictionary<string, GameObject> prefabs) where T : GameAssetData<T>
		{
			var catalog = (T)Get(manager, field);
			if (null == catalog)
			{
				catalog = manager.GetComponent<T>() ?? manager.gameObject.AddComponent<T>();
				Set(manager, field, catalog);
			}

			var list_field = Get(catalog, "data_list_");
			Type entry_type = null == list_field ? FindEntryType(typeof(T)) : list_field.GetType().GetGenericArguments()[0];
			var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entry_type));
			if (null != list_field)
			{
				foreach (object entry in (System.Collections.IList)list_field)
				{
					if (false == prefabs.ContainsKey((string)entry_type.GetField("path").GetValue(entry)))
						list.Add(entry);
				}
			}
			foreach (var prefab in prefabs)
			{
				object entry = Activator.CreateInstance(entry_type);
				entry_type.GetField("path").SetValue(entry, prefab.Key);
				entry_type.GetField("asset").SetValue(entry, prefab.Value);
				list.Add(entry);
			}
			Set(catalog, "data_list_", list);

			if (manager.isInited)
				catalog.Init();
		}

		static Type FindEntryType(Type catalog)
		{
			for (Type t = catalog; null != t; t = t.BaseType)
			{
				Type entry = t.GetNestedType("AssetData");
				if (null != entry)
					return t.IsGenericType ? entry.MakeGenericType(t.GetGenericArguments()) : entry;
			}
			throw new MissingMemberException(catalog.Name, "AssetData");
		}

		// ---- the prefab kinds ----

		static GameObject Prefab(string path)
		{
			return EngineLoop.MakePrefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
		}

		/// <summary>An equipment model: the Renderer of its mesh, with its material, on the root as a model prefab has it.</summary>
		static GameObject Part(string path)
		{
			var go = Prefab(path);
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = go.name };
			return go;
		}

		/// <summary>
		/// The actor's object: tag, CharacterController (its collider), Animator, the actor FSM;
		/// the ActorObject subclass is added by the caller with them set.
		/// </summary>
		static GameObject Actor(string path, string tag, string attack_path, out CharacterController controller, out Animator animator, out PlayMakerFSM fsm)
		{
			var go = Prefab(path);
			go.tag = tag;
			controller = go.AddComponent<CharacterController>();
			controller.radius = 0.5f;
			animator = go.AddComponent<Animator>();
			InGameGraphs.Animator(animator, ActorType.Player.ToString() == tag);
			fsm = Fsm(go, InGameGraphs.ActorObject(attack_path, ActorType.Player.ToString() == tag));
			return go;
		}

		static GameObject Player(string path)
		{
			CharacterController controller; Animator animator; PlayMakerFSM fsm;
			var go = Actor(path, ActorType.Player.ToString(), InGameGraphs.AttackPaths[0], out controller, out animator, out fsm);
			var actor = go.AddComponent<PlayerActorObject>();
			SetActor(actor, controller, animator, fsm);

			// The parts hang on the two weapon hands (ActorPartSystem indexes 0, 1) and the body (2).
			List(actor, "part_parent_list_", Child(go, "Hand_R").transform, Child(go, "Hand_L").transform, Child(go, "Body").transform);
			return go;
		}

		static GameObject Monster(string path)
		{
			CharacterController controller; Animator animator; PlayMakerFSM fsm;
			var go = Actor(path, ActorType.Monster.ToString(), InGameGraphs.AttackPaths[1], out controller, out animator, out fsm);
			var actor = go.AddComponent<MonsterActorObject>();
			SetActor(actor, controller, animator, fsm);
			List<Renderer>(actor, "renderer_list_", Child<SkinnedMeshRenderer>(go, "Body"));
			return go;
		}

		static void SetActor(ActorObject actor, CharacterController controller, Animator animator, PlayMakerFSM fsm)
		{
			Set(actor, "character_controller_", controller);
			Set(actor, "animator_", animator);
			Set(actor, "fsm_", fsm);
		}

		static GameObject Controller(string path, HutongGames.PlayMaker.FsmGraph graph)
		{
			var go = Prefab(path);
			var fsm = Fsm(go, graph);
			Set(go.AddComponent<ActorControllerObject>(), "fsm_", fsm);
			return go;
		}

		static GameObject Attack(string path)
		{
			var go = Prefab(path);
			var area = go.AddComponent<SphereCollider>();
			area.isTrigger = true;
			area.radius = 1.5f;
			go.AddComponent<AttackObject>();
			return go;
		}

		static GameObject Effect(string path)
		{
			var go = Prefab(path);
			var ps = go.AddComponent<ParticleSystem>();
			Set(go.AddComponent<EffectObject>(), "root_ps_", ps);
			return go;
		}

		/// <summary>The reward: one look a RewardItemType (Coin, RedCash, ItemBox) and its sequence.</summary>
		static RewardObject Reward()
		{
			var go = Prefab("Reward");
			var fsm = Fsm(go, InGameGraphs.Reward());
			var reward_object = go.AddComponent<RewardObject>();
			Set(reward_object, "fsm_", fsm);
			Set(reward_object, "renderer_", Child<MeshRenderer>(go, "Renderer"));
			List(reward_object, "render_object_", Child(go, "Coin"), Child(go, "RedCash"), Child(go, "ItemBox"));
			return reward_object;
		}
	}
}
