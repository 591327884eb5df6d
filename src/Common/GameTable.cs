using UnityEngine;
#if UNITY_EDITOR
#endif

namespace Common
{
	public abstract class GameTable
	{
		public abstract void Init();
		public abstract void UnInit();
		public abstract void LoadFromXML();
	}

	public abstract class GameTable<T> : GameTable where T : class
	{
		protected GameTable()
		{
		}	

		public static bool IsInvalid
		{
			get { return null == instance; }
		}

		public static T instance = default(T);

		public override void Init()
		{
			GameTable<T>.instance = this as T;
		}

		public override void UnInit()
		{
			GameTable<T>.instance = null;
		}

		public override void LoadFromXML()
		{
			for (int i = 0; i < types.Length; ++i)
			{
				TableDataLoader loader = TableDataLoaderManager.instance.GetTableLoaderByType(types[i]);

				loader.Load((reader) =>
				{
					ParseItem(i, reader);
				});
			}
		}

		public abstract GameTableType[] types { get; }
		public abstract void ParseItem(int index, System.Xml.XmlReader reader);
	}
}
