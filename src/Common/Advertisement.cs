/*
 * Defines the contract that every ad provider implements. It also provides a generic base whose
 * Init publishes the object as a static instance, kept separately for each subclass type, and
 * whose UnInit clears it.
 */
namespace Common
{
	public abstract class Advertisement : Utility.MonoObject
	{
		public abstract ADType adType { get; }

		public abstract bool isInited { get; }
		public abstract bool isTestMode { get; }

		public abstract void Init();
		public abstract void UnInit();

		public abstract void Show(System.Action<bool> on_result);
	}

	public abstract class Advertisement<T> : Advertisement where T : class
	{
		public override void Init()
		{
			instance = this as T;
		}
		public override void UnInit()
		{
			instance = null as T;
		}

		public static T instance;
	}
}
