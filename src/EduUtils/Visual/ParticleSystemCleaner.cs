/*
 * Destroys its own GameObject once the base event raises ParticleSystemDone; the handler is
 * attached in Awake.
 */
using System.Collections;
using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Destroys the game object when particle system is done
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleSystemCleaner : ParticleSystemEvent
	{
		void Awake()
		{
			this.ParticleSystemDone+=new ParticlySystemDoneDelegate(ParticleSystemCleaner_ParticleSystemDone);
		}

		void ParticleSystemCleaner_ParticleSystemDone(ParticleSystemEvent target)
		{
			StartCoroutine(destroyMe());
		}
		
		public override void ResetEvent()
		{
			base.ResetEvent();
			// Re-adds the handler after base.ResetEvent, so the cleanup stays attached.
			this.ParticleSystemDone+=new ParticlySystemDoneDelegate(ParticleSystemCleaner_ParticleSystemDone);
		}

		IEnumerator destroyMe()
		{
			// Destruction waits for the end of the frame.
			yield return new WaitForEndOfFrame();

			Object.Destroy(this.gameObject);
		}
	}
}
