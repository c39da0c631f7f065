using UnityEngine;

namespace EduUtils.Events
{
	public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

	/// <summary>
	/// Raises ParticleSystemDone once, when the object's ParticleSystem has stopped.
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleSystemEvent : MonoBehaviour
	{
		public event ParticlySystemDoneDelegate ParticleSystemDone;

		private bool done;

		protected virtual void Update()
		{
			if (done)
			{
				return;
			}
			ParticleSystem system = GetComponent<ParticleSystem>();
			if (system != null && !system.isStopped)
			{
				return;
			}
			done = true;
			if (ParticleSystemDone != null)
			{
				ParticleSystemDone(this);
			}
		}

		/// <summary>
		/// Drops every subscriber.
		/// </summary>
		public virtual void ResetEvent()
		{
			ParticleSystemDone = null;
		}
	}
}
