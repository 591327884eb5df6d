/*
 * Keeps selection systems under names, reusing pooled instances of a requested type or creating
 * new ones, and forwards the verify, selected and deselected callbacks of each named system to the
 * binder's own events. GetSystemByName subscribes a system when it enters the dictionary,
 * ResetInfo unsubscribes and uninitializes named systems and moves them into the pool list, and
 * UnInit empties both collections.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OutGame
{
	public class SelectItemSystemBinderImpl : SelectItemSystemBinder
	{
		public delegate bool OnVerifySelected(int id);


		public delegate void OnSelected();


		public delegate void OnDeselected();


		/// <summary>
		/// Pool of unsubscribed systems left by ResetInfo, waiting to be reused by type.
		/// </summary>
		private List<SelectItemSystemImpl> system_list_ = new List<SelectItemSystemImpl>();

		private Dictionary<string, SelectItemSystemImpl> system_dict_ = new Dictionary<string, SelectItemSystemImpl>();

        /// <summary>
        /// Passed to List.Find to pick the first pooled system whose runtime type is T or derives
        /// from it.
        /// </summary>
        private static bool Filter<T>(SelectItemSystemImpl v) where T : SelectItemSystemImpl
        {
            return (v as T) != null;
        }

		public event OnVerifySelected onVerifySelected;


		public event OnSelected onSelected;


		public event OnDeselected onDeselected;


		public void Init()
		{

		}


		public void UnInit()
		{
			foreach(SelectItemSystemImpl v in system_list_)
			{
				v.onVerifySelected -= OnVerifySelectedReceive;
				v.onSelected -= OnSelectedReceive;
				v.onDeselected -= OnDeselectedReceive;
				v.UnInit();
			}

			foreach(KeyValuePair<string, SelectItemSystemImpl> v in system_dict_)
			{
				v.Value.onVerifySelected -= OnVerifySelectedReceive;
				v.Value.onSelected -= OnSelectedReceive;
				v.Value.onDeselected -= OnDeselectedReceive;
				v.Value.UnInit();
			}

			system_list_.Clear();
			system_dict_.Clear();
		}


		public T GetSystemByName<T>(string name) where T : SelectItemSystemImpl
		{
			SelectItemSystemImpl system = null;

			// A name that is already bound returns its system cast to T, which gives null if the
			// stored type differs.
			if(system_dict_.TryGetValue(name, out system) == true)
			{
				return system as T;
			}

			// A pooled match leaves the list so it cannot be handed out again under a second name.
			system = system_list_.Find(Filter<T>);
			if(system != null)
			{
				system.onVerifySelected += OnVerifySelectedReceive;
				system.onSelected += OnSelectedReceive;
				system.onDeselected += OnDeselectedReceive;

				system_list_.Remove(system);
				system_dict_.Add(name, system);

				return system as T;
			}

			// T needs a public parameterless constructor; otherwise Activator throws.
			system = (T)System.Activator.CreateInstance(typeof(T));
			system.onVerifySelected += OnVerifySelectedReceive;
			system.onSelected += OnSelectedReceive;
			system.onDeselected += OnDeselectedReceive;

			system_dict_.Add(name, system);

			return system as T;
		}


		/// <summary>
		/// With no subscriber, selection is allowed; with several, the last handler's result is
		/// returned.
		/// </summary>
		private bool OnVerifySelectedReceive(int id)
		{
			if(onVerifySelected != null)
			{
				return onVerifySelected(id);
			}

			return true;
		}


		private void OnSelectedReceive()
		{
			if(onSelected != null)
			{
				onSelected();
			}
		}


		private void OnDeselectedReceive()
		{
			if(onDeselected != null)
			{
				onDeselected();
			}
		}


		public void ResetInfo()
		{
			foreach(KeyValuePair<string, SelectItemSystemImpl> pair in system_dict_)
			{
				SelectItemSystemImpl system = pair.Value;
				system.onVerifySelected -= OnVerifySelectedReceive;
				system.onSelected -= OnSelectedReceive;
				system.onDeselected -= OnDeselectedReceive;
				system.UnInit();

				// The instance is kept but detached from events until GetSystemByName names it
				// again.
				system_list_.Add(system);
			}

			system_dict_.Clear();
		}
	}
}
