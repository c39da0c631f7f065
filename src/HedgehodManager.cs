/*
 * Runs the level flow of the launch game. A gate hit plays the good sound and starts a fade. When
 * the fade screen becomes VISIBLE, the next level is shown and the projectile is reset. Obstacle
 * hits cost a life, and the lion is re-armed unless the lives are gone. The reload button re-arms
 * the lion and resets the projectile, but only while no hit is playing.
 */
using EduUtils.Visual.FadeScreen;
using EduUtils.Common;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class HedgehodManager : MainGameScript
{
	public AudioClip goodFX;
	public AudioClip badFX;
	

	public HedgehodProjectile projectile;
	public HedgehogLion lion;
	public ObjectSequence levels;
	public GameObject reloadButton;
	public LifeHUD life;

	public int toAsk;
	
	[ReadOnly]
	public int currentLevel;
	public int asked;
	private FadeScreen fadeScreen;
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX,"SFX");
		badFXClip = sManager.addSound(badFX,"SFX");
		
		reloadButton.AddComponent<MouseEventSystem>().MouseEvent += doReloadClick;
		projectile.GateHit+=GateHit;
		projectile.ObstacleHit += TakeLife;
		
		fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE,"foreground9");
		fadeScreen.FadeEvent += doFadeScreen;
		
		PutQuestion();
	}

	void doReloadClick(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.DOWN)
		{
			if (!lion.isHiting)
			{
				lion.canHit = true;
				projectile.ResetRigidBody();
			}
			
		}
	}

	void GateHit(HedgehodProjectile target)
	{
		// Checking for INVISIBLE keeps repeated gate triggers from starting a fade while another
		// is still running.
		if (fadeScreen.CurrentState == FadeState.INVISIBLE)
		{
			sManager.Play(goodFXClip);
			fadeScreen.FadeInOut(.7f, .5f);
		}
			
	}
	
	

	void doFadeScreen(FadeScreen target, FadeState state)
	{
		if (state == FadeState.VISIBLE)
		{
			PutQuestion();
			projectile.ResetRigidBody();
		}
	}

	void PutQuestion()
	{
		asked++;
		// asked is raised first. With toAsk 3, levels 0, 1 and 2 are shown, assuming currentLevel
		// starts at 0, and the fourth call ends the game.
		if (asked > toAsk)
		{
			Debug.Log("END GAME GOOD");
			die(1);
		}
		else
		{
			levels.setCurrentChildIndex(currentLevel);
			lion.canHit = true;
			currentLevel++;	
		}
	}

	void TakeLife(HedgehodProjectile target)
	{
		sManager.Play(badFXClip);
		if (life.decreaseLifes() <= 0)
		{
		 Debug.Log("End Game Bad");
		 die(0);
		 return;
		}
		lion.canHit = true;

	}


	
	
}
