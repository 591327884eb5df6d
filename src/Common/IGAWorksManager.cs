using System.Collections.Generic;
using Utility;

namespace Common
{
	/// <summary>
	/// A plain stand-in for the analytics / push-notification SDK wrapper: nothing is sent
	/// anywhere. The local push events (NotifySimplePushEventAOS / CancelPushEvent) are only
	/// kept here.
	/// </summary>
	public class IGAWorksManager : MonoSingleton<IGAWorksManager>
	{
		private class PushEvent
		{
			public System.DateTime notifyTime;
			public string message;
			public bool b;
		}

		private bool is_inited_ = false;
		private Dictionary<int, PushEvent> push_event_dict_ = new Dictionary<int, PushEvent>();

		public bool isInited
		{
			get { return this.is_inited_; }
		}

		public void Init(int user_id)
		{
			this.is_inited_ = true;
		}

		public void SetEnableRemotePush(bool enable)
		{
		}

		public void CancelPushEvent(int id)
		{
			this.push_event_dict_.Remove(id);
		}

		// A local push event with the same id replaces the earlier one.
		public void NotifySimplePushEventAOS(long seconds, string message, int id, bool b)
		{
			PushEvent push_event = new PushEvent();
			push_event.notifyTime = Net.ServerDateTime.UtcNow.AddSeconds(seconds);
			push_event.message = message;
			push_event.b = b;
			this.push_event_dict_[id] = push_event;
		}

		public override void ResetSingleton()
		{
			this.is_inited_ = false;
		}
	}
}
