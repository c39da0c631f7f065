using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;

/// <summary>
/// Drives the running-and-jumping level: Start tweens the background, clouds and progress bar over
/// the same bgMoveSpeed seconds, and the background finishing ends the level well. Obstacles cost a
/// life, coins play a sound, and landing on ground or grass re-enables the jump that Update starts
/// from mouse, Space or Up input. Sound clips, canClick and isEnd come from the TarzanJumping
/// script.
/// </summary>
public class TarzanJumpController : MonoBehaviour
{
	public LifeHUD lifeHUD;
	public ParticleSystemCleaner explosionEffectPrefab;
	public ParticleSystemCleaner goodEffectPrefab;
	public Animator boyAnimator;
	public Rigidbody2D boyRigidbody2D;
	public BoxCollider2D boyBoxCollider2D;
	public TarzanJumping mainScript;
	public Transform progressBarTarnsform;
	public Transform bgTransform;
	public Transform cloudsTransform;

	/// <summary>
	/// Used as a tween duration in seconds, not a speed: with 80 the level lasts 80 s.
	/// </summary>
	public float bgMoveSpeed = 80f;
	public float bgMoveEndX  = -228.02f;
	public float jumpForce   = 1400f;

	private bool canJump = true;

	// Use this for initialization
	void Start ()
	{
		ColliderEventSystem cEventSystem = gameObject.GetOrAddComponent<ColliderEventSystem>();
		
		cEventSystem.ColliderEntered += TarzanColliderEntered;
		cEventSystem.TriggerEntered  += TarzanTriggerEntered;

		cloudsTransform.DOMoveX(-8.7f, bgMoveSpeed).SetEase(Ease.Linear);

		progressBarTarnsform.DOScaleY(1.0f, bgMoveSpeed).SetEase(Ease.Linear);

		bgTransform.DOMoveX(bgMoveEndX, bgMoveSpeed).SetEase(Ease.Linear).OnComplete(EndGame);
	}

	void TarzanColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
	{
		if(mainScript.isEnd) return;
		
		if(other.tag == "obstacle")
		{
			mainScript.sManager.Play(mainScript.boomFXClip);
			Instantiate(explosionEffectPrefab, other.transform.position, Quaternion.identity);

			Destroy(other.gameObject);

			Debug.Log("BAD OBJECT HIT!");

			if(lifeHUD.decreaseLifes() <= 0)
			{
				mainScript.EndGameBad();
			}
		}

		// Jumping is re-enabled only on touching ground or grass, so one press gives one jump
		// until landing.
		if(!canJump)
		{
			if(other.tag == "ground" || other.tag == "grass")
			{
				canJump = true;
				boyAnimator.Play("running_tarzan", 0);
			}
		}
	}

	void TarzanTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
	{
		if(mainScript.isEnd) return;
		
		if(other.tag == "coin")
		{
			mainScript.sManager.Play(mainScript.goodFXClip);
			Instantiate(goodEffectPrefab, other.transform.position, Quaternion.identity);

			Destroy(other.gameObject);
		}
	}

	public void EndGame()
	{
		if(mainScript.isEnd) return;

		canJump = false;
		mainScript.canClick = false;
		
		mainScript.sManager.Play(mainScript.goodFXClip);
		
		boyAnimator.Play("running_tarzan", 0);

		// isEnd stays false during this 3-second run to x = 11, so collisions are still handled
		// until EndGameGood sets it.
		transform.DOMoveX(11f, 3f).SetEase(Ease.Linear).OnComplete(delegate()
		{
			mainScript.EndGameGood();
		});
	}

	// Update is called once per frame
	void Update ()
	{
		if(mainScript.isEnd) return;
		if(!mainScript.canClick) return;
		if(!canJump) return;

		if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow))
		{
			canJump = false;
			
			string currentStateName = "jumping1_tarzan";

			// Picks one of two jump animations with equal odds.
			if(UnityEngine.Random.value > 0.5f)
			{
				currentStateName = "jumping2_tarzan";
			}

			boyAnimator.Play(currentStateName, 0);

			mainScript.sManager.Play(mainScript.jumpFXClip);

			// Applied once per jump; the height reached depends on the Rigidbody2D's mass and
			// gravity.
			boyRigidbody2D.AddForce(new Vector2(0f, jumpForce));
		}
	}
}
