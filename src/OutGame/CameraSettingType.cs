namespace OutGame
{
	/// <summary>
	/// The camera preset a CameraSetting stands for. Unknown is -1, the value of a setting left
	/// unset.
	/// </summary>
	public enum CameraSettingType
	{
		Unknown = -1,
		Default,
		Avatar,
	}
}
