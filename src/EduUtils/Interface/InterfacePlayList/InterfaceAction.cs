namespace EduUtils.Interface.InterfacePlayList
{
	/// <summary>
	/// One action of an interface playlist; nothing reads a member of it yet.
	/// </summary>
	public class InterfaceAction
	{
	}
}
