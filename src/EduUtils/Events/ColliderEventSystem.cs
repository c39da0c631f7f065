using UnityEngine;

namespace EduUtils.Events
{
	/// <summary>
	/// Passes the engine's 2D trigger and collision entries of its object on as events.
	/// </summary>
	public class ColliderEventSystem : MonoBehaviour
	{
		public delegate void ColliderDelegate(ColliderEventSystem eventTarget, Collider2D other);

		public event ColliderDelegate TriggerEntered;
		public event ColliderDelegate ColliderEntered;

		void OnTriggerEnter2D(Collider2D other)
		{
			if (TriggerEntered != null)
			{
				TriggerEntered(this, other);
			}
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (ColliderEntered != null)
			{
				ColliderEntered(this, collision.collider);
			}
		}
	}
}
