namespace EduUtils.Sound
{
	/// <summary>
	/// A named group of sounds that share a volume.
	/// </summary>
	public class SoundLayer
	{
		public string name;
		public float volume = 1f;

		public SoundLayer(string name)
		{
			this.name = name;
		}
	}
}
