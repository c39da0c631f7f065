// Engine stand-in: 2D physics values; bodies integrate velocity and gravity, colliders answer point queries. No collision detection: contacts come from Host.Touch.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	[Flags]
	public enum RigidbodyConstraints2D
	{
		None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, gravityScale = 1;
		public bool simulated = true;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public RigidbodyConstraints2D constraints;

		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
			set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
		}

		public float rotation { get { return transform.eulerAngles.z; } set { transform.eulerAngles = new Vector3(0, 0, value); } }

		public void MoveRotation(float angle) { rotation = angle; }

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			// Mass is ignored: an impulse adds the force itself and a force adds force times
			// fixedDeltaTime, as for a mass of 1. Unity divides both by the body's mass.
			velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
		}

		/// <summary>One physics step: gravity into velocity, velocity into position, as the constraints allow.</summary>
		internal void Step(float dt)
		{
			if (!simulated || bodyType != RigidbodyType2D.Dynamic) return;
			velocity += Physics2D.gravity * gravityScale * dt;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
			transform.position += (Vector3)(velocity * dt);
			if (freezeRotation) angularVelocity = 0;
			else if (angularVelocity != 0) rotation += angularVelocity * dt;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>A 1x1 unit box at the transform, times its lossy scale, unless the kind has its own size.</summary>
		public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);

		public virtual bool OverlapPoint(Vector2 point) => bounds.Contains(point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds => new Bounds(base.bounds.center, Vector3.Scale(size, transform.lossyScale));
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public override Bounds bounds => new Bounds(base.bounds.center, Vector3.one * radius * 2 * transform.lossyScale.x);
		public override bool OverlapPoint(Vector2 point) => Vector2.Distance(point, bounds.center) <= radius * transform.lossyScale.x;
	}

	/// <summary>
	/// With no points of its own, a PolygonCollider2D answers bounds and OverlapPoint as the 1x1
	/// box of Collider2D. In Unity the shape comes from the collider's path points.
	/// </summary>
	public class PolygonCollider2D : Collider2D { }

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Collision2D
	{
		public Collision2D(Collider2D other) { collider = other; }

		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		/// <summary>Enabled colliders on active objects that hold the point.</summary>
		public static Collider2D[] OverlapPointAll(Vector2 point) =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>()
				.Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
	}
}
