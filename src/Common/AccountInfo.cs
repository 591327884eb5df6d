/*
 * Defines the lifecycle that each account data section implements (instance registration, init,
 * per-frame update, JSON save and load, defaults, reset) and a generic base that registers the
 * object in a static slot for each TInterface.
 */
using UnityEngine;

namespace Common
{
    public abstract class AccountInfo
    {
        /// <summary>
        /// Forwards to the static slot of AccountInfo&lt;ItemInfoManager&gt;, whatever the concrete
        /// type is.
        /// </summary>
        public static ItemInfoManager instance { get { return AccountInfo<ItemInfoManager>.instance; } }
        public abstract void InitInstance();
        public abstract void UnInitInstance();

        public abstract void Init();
        public abstract void UnInit();
        public abstract void MoveFrame();

		public abstract LitJson.JsonData SaveToJsonData();
		public abstract bool LoadFromJsonData(LitJson.JsonData jdata);

		public abstract void DefaultSetting();
		public abstract void ResetInfo();

		public abstract AccountType accountType { get; }
    }

    public abstract class AccountInfo<TInterface> : AccountInfo where TInterface : class
    {
        public static TInterface instance = null;

        public static bool IsInvalid { get { return null == instance; } }

        public override void InitInstance()
        {
            // The as cast leaves the slot null when this object is not a TInterface.
            AccountInfo<TInterface>.instance = this as TInterface;
        }
        public override void UnInitInstance()
        {
            AccountInfo<TInterface>.instance = (TInterface)(object)null;
        }

        public override void Init()
        {
        }
        public override void UnInit()
        {
        }

        public override void MoveFrame()
        {
        }

		public override void DefaultSetting()
		{
		}

		public override void ResetInfo()
		{
			this.UnInit();
			this.Init();
		}
    }
}
