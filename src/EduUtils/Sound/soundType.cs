namespace EduUtils.Sound
{
	/// <summary>
	/// The standard sound layers, named as their layer names.
	/// </summary>
	public enum soundType
	{
		SFX, VOICE
	}
}
