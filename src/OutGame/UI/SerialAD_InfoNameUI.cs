namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// SerialAD 정보 이름 정보
	/// </summary>
	public class SerialAD_InfoNameUI : MonoObject
	{
		#region member fields
		
		[SerializeField] UILabel name_label_;
		
		#endregion
		
		#region unity messages
		
		public SerialAD_InfoNameUI()
		{
			
		}
		
		#endregion
		
		#region public methods
		/// <summary>
		/// 입력받은 문자열로 이름 정보 셋팅
		/// </summary>
		public void SetName(string name)
		{
			// Text is shown exactly as given, with no string table lookup.
			this.name_label_.text = name;
		}
		
		#endregion
	}
}
