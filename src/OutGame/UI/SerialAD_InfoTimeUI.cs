namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// SerialAD 정보 시간 정보
	/// </summary>
	public class SerialAD_InfoTimeUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private UILabel remain_time_label_;
		[SerializeField] private UISprite progress_bar_;
		
		#endregion
		
		#region unity messages
		
		public SerialAD_InfoTimeUI()
		{
			
		}
		
		#endregion
		
		#region public methods
		/// <summary>
		/// 입력받은 시간 정보 텍스트로 설정
		/// </summary>
		public void SetRemainTime(System.TimeSpan span)
		{
			this.remain_time_label_.text = span.ToGameText();
		}
		/// <summary>
		/// 입력받은 비율 Bar UI로 설정
		/// </summary>
		public void SetRemainTimeRate(float rate)
		{
			// The bar empties as the rate grows: rate 0.25 fills it to 0.75, and rate 1 leaves it
			// empty.
			this.progress_bar_.fillAmount = 1f - rate;
		}
		
		#endregion
	}
}
