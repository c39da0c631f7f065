/*
 * Plays the lion's hit when either mouse button is released. The hit happens only if canHit is set
 * and the pointer is not over the restart button. A hit clears canHit and sets isHiting. Any mouse
 * event other than EXIT counts as hovering the restart button.
 */
using System.Collections;
using EduUtils.Events;
using UnityEngine;

public class HedgehogLion : MonoBehaviour
{
	private Animator lionAnimator;
	public HedgehodProjectile projectile;
	public GameObject restartButton;
	public bool isHiting;
	public bool canHit;
	[ReadOnly]
	public bool mouseOnRestart;
	
	

	void Start()
	{
		lionAnimator = gameObject.GetComponent<Animator>();
		restartButton.GetComponent<MouseEventSystem>().MouseEvent += doHover;
		MouseEventProccessor.Instance.captureMouseMouveEvents = true;
	}

	private void doHover(GameObject target, MouseEventType type)
	{
		if (type != MouseEventType.EXIT)
		{
			mouseOnRestart = true;
		}
		else
		{
			mouseOnRestart = false;
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
            
			if (canHit && !mouseOnRestart )
			{
				isHiting = true;
				canHit = false;
				lionAnimator.Play("hitting_leu");
				StartCoroutine(ResetAnimation());
			}
		}
	}

	/// <summary>
	/// The projectile's launch waits its own 1.05 seconds, so it is released about when the lion
	/// returns to idle and isHiting clears.
	/// </summary>
	IEnumerator ResetAnimation()
	{
		StartCoroutine(projectile.MoveProjectile());
		yield return new WaitForSeconds(1.05f);
		lionAnimator.Play("idle_leu");

		isHiting = false;
	}
	
	
}
