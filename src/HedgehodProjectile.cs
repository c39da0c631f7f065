/*
 * Sends the Rigidbody2D projectile toward the cursor and reports what it touches. A "poarta" tag
 * raises GateHit. An "obstacle" tag resets the projectile and then raises ObstacleHit. A
 * "trambulina" tag reverses the horizontal velocity and sets the vertical velocity to jumpPower.
 */
using System.Collections;
using EduUtils.Events;
using UnityEngine;
using UnityEngine.Events;

public class HedgehodProjectile : MonoBehaviour
{
	private static float projectileX = -7.41f;
	private static float projectileY = -4.39f;
	public float jumpPower;
	private Rigidbody2D rb;

	void Start()
	{
		gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += doTrigger;
		rb = gameObject.GetComponent<Rigidbody2D>();
	}

	void doTrigger(ColliderEventSystem eventTarget,Collider2D other)
	{
		if (other.tag == "poarta")
		{	
			Debug.Log("good");
			
			DispatchEventGateHit();
		}

		if (other.tag == "obstacle")
		{
			Debug.Log("bad");
			ResetRigidBody();
			DispatchEventObstacleHit();
			
		}

		if (other.tag == "trambulina")
		{
			rb.velocity = new Vector2(-rb.velocity.x, jumpPower);
		}
	}
	
	public event UnityAction<HedgehodProjectile> ObstacleHit;
	public event UnityAction<HedgehodProjectile> GateHit;

	void DispatchEventGateHit()
	{
		if (GateHit != null)
			GateHit(this);
	}
	void DispatchEventObstacleHit()
	{
		if (ObstacleHit != null)
			ObstacleHit(this);
	}

	/// <summary>
	/// The velocity is read from the cursor when the coroutine starts but applied 1.05 seconds
	/// later.
	/// </summary>
	public IEnumerator MoveProjectile()
	{
		Vector2 velocity = ProjectileVelocity();
		yield return new WaitForSeconds(1.05f);
		rb.velocity = velocity;
	}
	
	
	/// <summary>
	/// Returns the offset from the fixed start point to the cursor. Because projectileX is
	/// negative, Abs(projectileX) + v.x equals v.x - projectileX. A cursor at (0,0) therefore gives
	/// (7.41, 4.39).
	/// </summary>
	public static Vector2 ProjectileVelocity()
	{
		Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return new Vector2(Mathf.Abs(projectileX) + v.x, Mathf.Abs(projectileY) + v.y);
	}

	/// <summary>
	/// Puts the projectile back at (-7.41, -4.39), unrotated and at rest. Its constraints end at
	/// None.
	/// </summary>
	public void ResetRigidBody()
	{
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.position = new Vector2(projectileX, projectileY);
		rb.velocity = Vector2.zero;
		rb.constraints = RigidbodyConstraints2D.FreezeAll;
		rb.constraints = RigidbodyConstraints2D.None;
		
	}
}
