/*
 * Redraws the launch arc every frame. Last frame's dots are destroyed, and new dots are placed
 * only while lion.canHit is set and a mouse button is held. Each dot sits at gravity*t*t/2 +
 * velocity*t + start, with gravity (0,-10) and t = spaceBetweenDots*i.
 */
using System.Collections.Generic;
using UnityEngine;

public class HedgehodTrajectory : MonoBehaviour
{
	public HedgehogLion lion;
	public GameObject trajectoryDotPrefab;
	public float projectileX;
	public float projectileY;
	private static Vector2 gravity;
	private static Vector2 projectilInitialPosition;
	private Vector2 launchVelocity;
	private List<GameObject> dots = new List<GameObject>();
	public float spaceBetweenDots;

	void Start()
	{
		gravity = new Vector2(0, -10f);
		projectilInitialPosition = new Vector2(projectileX, projectileY);
	}

	void Update()
	{
		for (int i = 0; i < dots.Count; i++)
		{
			Destroy(dots[i]);
		}

		dots.Clear();

		if (lion.canHit)
		{
			if ((Input.GetMouseButton(0) || Input.GetMouseButton(1)))
			{
				
				Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				// With projectileY -4.39, floor(8.78) is 8, so a cursor at y 2 gives dots for i
				// from 1 to 9.
				for (int i = 1; i < Mathf.Floor(Mathf.Abs(projectileY) * 2) + v.y; i++)
				{
					GameObject dot = Instantiate(trajectoryDotPrefab);
					dot.transform.position = CalculatePosition(spaceBetweenDots * i);
					dots.Add(dot);
				}
			}
		}
		
	}


	static Vector2 CalculatePosition(float elapsedTime)
	{
		return gravity * elapsedTime * elapsedTime * 0.5f
			+ HedgehodProjectile.ProjectileVelocity() * elapsedTime
			+ projectilInitialPosition;
	}
}
