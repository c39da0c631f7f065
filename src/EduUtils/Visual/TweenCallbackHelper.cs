using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// CallBack helper for tween. Used to receive a callback with parameters from the tween using a unity event system
	/// </summary>
	public class TweenCallbackHelper : MonoBehaviour 
	{
		public delegate void TweenCallbackDelegate<T>(T argumeny);
		
		public event TweenCallbackDelegate<GameObject> TweenEventGameObject;
		public event TweenCallbackDelegate<string> TweenEventString;
		public event TweenCallbackDelegate<TweenCallbackHelper> TweenEventTarget;
		
		/// <summary>
		/// Sends target, or this helper's own game object when target is null. Nothing happens
		/// without subscribers.
		/// </summary>
		public void dispatchWithGameObject(GameObject target)
		{
			if(TweenEventGameObject!=null)
			{
				if(target!=null)
					TweenEventGameObject(target);
				else
					TweenEventGameObject(gameObject);
			}
		}
		public void dispatchWithString(string target)
		{
			if(TweenEventString!=null)
			{
					TweenEventString(target);
			}
		}
		/// <summary>
		/// Passes this helper itself, so a shared handler can tell which instance fired.
		/// </summary>
		public void dispatchWithCurrent()
		{
			if(TweenEventTarget!=null)
			{
				
				TweenEventTarget(this);
			}
		}
	}
}
