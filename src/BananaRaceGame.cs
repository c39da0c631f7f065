/*
 * Runs a word-catching game in rounds. PutQ picks a target word, slides its box in, plays the
 * word's voice clip, and then SpawnFlags sends flags rising up the screen. Flags that touch
 * tarzan's trigger are scored in FlagWordEnter. A matching flag counts as a correct catch; any
 * other costs a life through TakeLife. NewQ ends the round and hands back to PutQ, and the game
 * ends with die(0) when the lives run out or die(1) when the rounds run out.
 */
using System.Collections.Generic;
using EduUtils.Visual.FadeScreen;
using EduUtils.Common;
using EduUtils.Sound;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public class BananaRaceGame : MainGameScript
{
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip[] wordsSound;
	
	
	public Transform FlagWordsPrefab;
	public ObjectSequence tarzan;
	public ObjectSequence boxWord;
	public LifeHUD lifeHUD;
	public BgRepeater bg;
	public ParticleSystemCleaner starsFX;
	public ParticleSystemCleaner poofFX;
	[ReadOnly]
	public int asked;
	public int toAsk;
	public float spawnDelay;
	public float moveDuration;
	public int maxFlagsPerRound;
	public int collectedGoodFlags;

	[ReadOnly]
	public List<int> InitIndexes;
	
	private Randomizer WordBoxRandom;
	private List<Transform> SpawnedFlags;
	private KeyboardEventSystem kBoard;
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip[] wordsSoundClip;

	void Start()
	{

		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		wordsSoundClip = sManager.addSounds(wordsSound, "VOICE").ToArray();
		
		kBoard = KeyboardEventSystem.getInstance();
		kBoard.addKey(KeyCode.A,KeyCode.D);
		kBoard.addMap(KeyCode.LeftArrow, KeyCode.A);
		kBoard.addMap(KeyCode.RightArrow, KeyCode.D);
		kBoard.KeyBoardEvent += KeyPressed;

		tarzan.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += FlagWordEnter;

		
		// Draws the round's target word from indexes 0 to 13; the Randomizer bounds are inclusive.
		WordBoxRandom = new Randomizer(0, 13);

		PutQ();
	}

	/// <summary>
	/// A, or the left arrow mapped onto A in Start, shows tarzan's child 1. D or the right arrow
	/// shows child 2. Releasing any key returns tarzan to child 0.
	/// </summary>
	void KeyPressed(KeyboardEventType keyboardEventType, KeyCode keyCode)
	{
		if (keyboardEventType == KeyboardEventType.PRESSED)
		{
			if (keyCode == KeyCode.A)
			{
				tarzan.setCurrentChildIndex(1);
			}
			if (keyCode == KeyCode.D)
			{
				tarzan.setCurrentChildIndex(2);
			}

		}

		if (keyboardEventType == KeyboardEventType.UP)
		{
			tarzan.setCurrentChildIndex(0);
		}
		

	}

	void PutQ()
	{
		asked++;
		// asked is raised before the check. With toAsk 5, rounds run at asked 1 to 4, and the
		// fifth call ends the game.
		if (asked >= toAsk)
		{
			Debug.Log("END GAME GOOD!");
			die(1);
			return;
		}
		
		collectedGoodFlags = 0;
		SpawnedFlags = new List<Transform>();
		InitIndexes = new List<int>();
		
		boxWord.setCurrentChildIndex(WordBoxRandom.getRandom(false));
		
		sManager.Play(wordsSoundClip[boxWord.CurrentChildIndex]);

		Randomizer flagRandom = new Randomizer(0, 13);
		flagRandom.randomRule.addBlock(WordBoxRandom.randomRule.getLastBlock());
		// The first three flags always get the target index. Later flags draw from flagRandom,
		// whose rule receives the target index through addBlock.
		for (int i = 0; i < maxFlagsPerRound; i++)
		{
			if (i < 3)
				InitIndexes.Add(WordBoxRandom.randomRule.getLastBlock());
			else
				InitIndexes.Add(flagRandom.getRandom(false));
		}

		ArrayUtils.randomizeList(ref InitIndexes);
		
		
		
		// SpawnFlags runs only once the box has finished sliding in to x -7.8.
		boxWord.transform.parent.DOMoveX(-7.8f,1)
			.SetEase(Ease.OutBack)
			.OnComplete(() =>
			{
				SpawnFlags();
			});
	}

	void SpawnFlags()
	{
		Randomizer falseRandom = new Randomizer(0,2);
		Randomizer trueRandom = new Randomizer(0,2);
		for (int i = 0; i < maxFlagsPerRound; i++)
		{
			Transform flag = Instantiate(FlagWordsPrefab,new Vector3(Random.Range(-7f,7f),-10),Quaternion.identity);
			FlagNumberSequence f = flag.GetComponent<FlagNumberSequence>();
			f.FlagWordSequence.setCurrentChildIndex(InitIndexes[i]);
			ObjectSequence o = f.FlagWordSequence.CurrentChild.GetComponent<ObjectSequence>();
				// A flag carrying the target takes its inner pose from falseRandom. Every other
				// flag takes it from trueRandom.
				o.setCurrentChildIndex(f.FlagWordSequence.CurrentChildIndex == WordBoxRandom.randomRule.getLastBlock() ? falseRandom.getRandom(false) : trueRandom.getRandom(true));

			
			// Flag i starts rising i*spawnDelay seconds after spawning. A flag that reaches y 7
			// uncaught is destroyed, and the last one to finish calls NewQ.
			flag.DOMoveY(7,moveDuration)
				.SetDelay(i*spawnDelay)
				.SetEase(Ease.Linear)
				.OnComplete(() =>
				{
					SpawnedFlags.Remove(flag);
					Destroy(flag.gameObject);
					if (SpawnedFlags.Count == 0)
					{
						NewQ();
					}
				});
			SpawnedFlags.Add(flag);
		}
	}

	void NewQ()
	{
		// KillAll stops every running DOTween tween, including the rises of the remaining flags.
		// Their completion callbacks therefore do not call NewQ a second time.
		DOTween.KillAll();
		foreach (Transform flag in SpawnedFlags)
		{
			Destroy(flag.gameObject);
		}

		// A round with no correct catch plays the bad sound and costs a life.
		if (collectedGoodFlags >= 1)
		{
			Debug.Log("Goood job!");
		}
		else
		{
			sManager.Play(badFXClip);
			Debug.Log("Bad...you have not collected any good flag!");
			TakeLife();
		}
		// After a one-second delay the box slides out to x -12, and then PutQ brings it back with
		// the next word.
		boxWord.transform.parent.DOMoveX(-12,1)
			.SetDelay(1)
			.SetEase(Ease.InOutBack)
			.OnComplete(()=>PutQ());
	}

	void FlagWordEnter(ColliderEventSystem eventTarget, Collider2D other)
	{
		FlagNumberSequence f = other.GetComponent<FlagNumberSequence>();
		// Any collider entering tarzan's trigger is treated as a flag. It is taken out of
		// SpawnedFlags before HasMoreGoodFlags scans the flags still in flight for the target
		// index.
		SpawnedFlags.Remove(other.transform);
		Destroy(other.gameObject);
		if (f.FlagWordSequence.CurrentChildIndex == WordBoxRandom.randomRule.getLastBlock())
		{
			sManager.Play(goodFXClip);
			collectedGoodFlags++;
			Instantiate(starsFX, tarzan.transform.position, Quaternion.identity);
		}
		else
		{
			TakeLife();
		}

		if (HasMoreGoodFlags())
		{
			Debug.Log("Has good flags");
		}
		else
		{
			Debug.Log("No more good flags! Put new Q...");
			NewQ();
		}
	}

	bool HasMoreGoodFlags()
	{
		for (int i = 0; i < SpawnedFlags.Count; i++)
		{
			FlagNumberSequence f = SpawnedFlags[i].GetComponent<FlagNumberSequence>();
			if (f.FlagWordSequence.CurrentChildIndex == WordBoxRandom.randomRule.getLastBlock())
			{
				return true;
			}
		}

		return false;
	}

	void TakeLife()
	{
		sManager.Play(badFXClip);
		Instantiate(poofFX, tarzan.transform.position, Quaternion.identity);
		
		if (lifeHUD.decreaseLifes() <= 0)
		{
			Debug.Log("End Game Bad");
			die(0);
		}
		
	}

}
