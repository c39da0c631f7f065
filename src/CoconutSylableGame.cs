/*
 * Runs a syllable-matching round: a word's syllables roll in on spinning coconuts, the top row
 * shuffled and the bottom row in order but hidden, and the player clicks the top coconut matching
 * the blinking bottom one. putQ spawns both rows, and the last coconut of each row triggers that
 * row's arrival callback; the bottom one asks the first syllable. doNutClick checks each click
 * against sylablesToAsk[currentAskingSylableIndex], revealing syllables or costing lives. After
 * the last syllable, wordDone rolls the bottom row out and doneRollOut destroys both rows and
 * calls putQ, until toAsk words are done.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Common;
using DG.Tweening;

/// <summary>
/// One coconut showing one syllable: wordSequence selects the word, words[word] selects the
/// syllable within it, and sprites caches that word's renderers for fading.
/// </summary>
public class Coconut : MonoBehaviour
{
	public ObjectSequence wordSequence;
	public ObjectSequence[] words;
	public GameObject selected;
	public SpriteRenderer[] sprites;
	public float rotationSpeed = 0.2f;
	
	private Tweener rotationTween;

	/// <summary>
	/// Spins endlessly: each loop adds another -30 degrees over rotationSpeed seconds, and
	/// Incremental looping carries the angle on, so with 0.2 s it turns 150 degrees per second. Any
	/// earlier spin is killed first so two tweens never drive the rotation at once.
	/// </summary>
	public void Rotate()
	{
		if(rotationTween != null)
		{
			StopRotate();
		}
		
		rotationTween = transform
		.DORotate(transform.eulerAngles + new Vector3(0, 0, -30), rotationSpeed, RotateMode.FastBeyond360)
		.SetLoops(-1, LoopType.Incremental)
		.SetEase(Ease.Linear);
	}
	
	public void StopRotate()
	{
		// Kill(false) stops the spin where it is instead of jumping to the tween's end value.
		rotationTween.Kill(false);
	}
	
	/// <summary>
	/// Includes inactive children, so renderers of syllables switched off under the word are cached
	/// too; it reads wordSequence.CurrentChild, so the word must be selected first.
	/// </summary>
	public void populateSprites()
	{
		sprites = wordSequence.CurrentChild.GetComponentsInChildren<SpriteRenderer>(true);
	}

	public void doBlink()
	{
		// Toggles the selection marker every 0.5 s, starting at once, until stopBlink cancels it
		// and hides the marker.
		InvokeRepeating("blink", 0, 0.5f);
	}

	public void stopBlink()
	{
		CancelInvoke("blink");
		selected.SetActive(false);
	}

	void blink()
	{
		selected.SetActive(!selected.activeSelf);
	}
}

/// <summary>
/// Closed subclass giving putQ a concrete component type to add to each top coconut for its mouse
/// events.
/// </summary>
public class CoconutMouseEvent : GenericMouseEvent<Coconut>
{}

public class CoconutSylableGame : EduUtils.Interface.MainGameScript
{
	public LifeHUD lifeHUD;

	public AudioClip goodFX;
	public AudioClip badFX;

	public bool askInRandomOrder;

	public Coconut nutPrefab;
	
	public Transform[] word3SpawnTop;
	public Transform[] word3SpawnBottom;
	public Transform[] word3TargetTop;
	public Transform[] word3TargetBottom;
	public Transform[] word3ExitBottom;
	
	public Transform[] word4SpawnTop;
	public Transform[] word4SpawnBottom;
	public Transform[] word4TargetTop;
	public Transform[] word4TargetBottom;
	public Transform[] word4ExitBottom;

	public int toAsk = 5;

	/// <summary>
	/// Top coconuts already penalised for the current syllable; cleared on each correct click, so a
	/// wrong coconut can cost a life again for the next syllable.
	/// </summary>
	private List<Coconut> badClickNuts  = new List<Coconut>();
	/// <summary>
	/// Top coconuts already matched in this word, whose clicks are ignored; putQ clears it for each
	/// new word.
	/// </summary>
	private List<Coconut> goodClickNuts = new List<Coconut>();
	
	private Transform[] spawnTop;
	private Transform[] targetTop;
	private Transform[] spawnBottom;
	private Transform[] targetBottom;
	private Transform[] exit;
	private Randomizer wordRandom;
	private List<Coconut> topNuts;
	private List<Coconut> bottomNuts;
	private bool canClick;
	private TimeCalculator tCalc = new TimeCalculator(1.0f, 0.15f);
	/// <summary>
	/// Position in sylablesToAsk; sylablesToAsk at this position is the bottom coconut being asked.
	/// </summary>
	private int currentAskingSylableIndex;
	private int[] sylablesToAsk;
	private int asked;
	/// <summary>
	/// White with zero alpha: spawned coconuts start fully transparent and are later faded to
	/// Color.white.
	/// </summary>
	private Color invisble = new Color(1, 1, 1, 0);
	private List<Coconut> badClicks = new List<Coconut>();
	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip;
	
	void Start ()
	{
		SoundManager.reset();
		
		sManager = SoundManager.getInstance();
		
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip  = sManager.addSound(badFX,  "SFX");

		wordRandom = new Randomizer (nutPrefab.words, false);
		putQ();
	}
	
	private void putQ()
	{
		// asked rises at the end of each putQ that spawns a word, so with toAsk = 5 the sixth call
		// ends the game with die(1).
		if(asked >= toAsk)
		{
			Debug.Log("end game good");

			die(1);

			return;
		}

		goodClickNuts.Clear();
		
		int wordIndex = wordRandom.getRandom();
		int numOfSylables = nutPrefab.words[wordIndex].children.Length;
		
		// Only a count of exactly three uses the 3-slot layout; any other count uses the 4-slot
		// arrays, which need at least numOfSylables entries.
		if(numOfSylables == 3)
		{
			spawnTop       = word3SpawnTop;
			targetTop      = word3TargetTop;
			spawnBottom    = word3SpawnBottom;
			targetBottom   = word3TargetBottom;
			exit           = word3ExitBottom;
		}
		else
		{
			spawnTop       = word4SpawnTop;
			targetTop      = word4TargetTop;
			spawnBottom    = word4SpawnBottom;
			targetBottom   = word4TargetBottom;
			exit           = word4ExitBottom;
		}
		
		topNuts    = new List<Coconut>();
		bottomNuts = new List<Coconut>();
		
		Randomizer sylableRandom = new Randomizer (nutPrefab.words[wordIndex].children, false);
		
		for (int i = 0; i < numOfSylables; i++)
		{
			// Top row gets shuffled syllable indices, the bottom row index i; only each row's last
			// coconut gets the arrival callback.
			Coconut topNut = spawnNut(i, wordIndex, sylableRandom.getRandom(), spawnTop, targetTop, i == numOfSylables - 1, enterTweenCompleteTop);
			
			topNuts.Add(topNut);
			
			topNut.gameObject.AddComponent<CoconutMouseEvent>().MouseEvent += doNutClick;
			
			Coconut bottomNut = spawnNut(i, wordIndex, i, spawnBottom, targetBottom, i == numOfSylables - 1, enterTweenCompleteBottom);
			
			bottomNuts.Add(bottomNut);
		}
		
		bool swap = false;
		
		// Redraws the top row until it is not in reading order, so the answer is never laid out;
		// with 3 syllables the draw 0,1,2 is rejected.
		while(swap == false)
		{
			swap = !isInRightOrder(topNuts, wordIndex);
			
			if(swap == false)
			{
				sylableRandom = new Randomizer (nutPrefab.words[wordIndex].children, false);
				
				foreach(Coconut topNut in topNuts)
				{
					topNut.words[wordIndex].setCurrentChildIndex(sylableRandom.getRandom());
				}
			}
		}
		
		// E.g. {2,0,1} after shuffling asks bottom coconut 2 first, then 0, then 1.
		sylablesToAsk = new int[numOfSylables];
		
		for(int i = 0; i < sylablesToAsk.Length; i++)
		{
			sylablesToAsk[i] = i;
		}
		
		if(askInRandomOrder)
		{
			ArrayUtils.randomize<int>(ref sylablesToAsk);
		}
		
		currentAskingSylableIndex = 0;
		
		asked++;
	}
	
	private bool isInRightOrder(List<Coconut> nuts, int wordIndex)
	{
		for(int i = 0; i < nuts.Count; i++)
		{
			if(nuts[i].words[wordIndex].CurrentChildIndex != i) return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Places the coconut at positionArray[nutIndex] and tweens it linearly to
	/// targetArray[nutIndex] over a time TimeCalculator gives for that distance; listener is
	/// attached only when addOnComplete is set.
	/// </summary>
	private Coconut spawnNut(int nutIndex, int wordIndex, int sylabelIndex, Transform[] positionArray, Transform[] targetArray, bool addOnComplete, TweenCallback listener)
	{
		Coconut newNut = Instantiate(nutPrefab);
		
		newNut.transform.position = positionArray[nutIndex].position;
		
		float time = tCalc.calcTime(newNut.transform.position, targetArray[nutIndex].position);

		// Clicking is switched on once this coconut's travel time has passed.
		Invoke("WaitToCanClick", time);
		
		Tweener tween = newNut.transform.DOMove(targetArray[nutIndex].position, time).SetEase(Ease.Linear);

		if(addOnComplete)
		{
			tween.OnComplete(listener);
		}

		newNut.wordSequence.setCurrentChildIndex(wordIndex);
		newNut.words[wordIndex].setCurrentChildIndex(sylabelIndex);
		newNut.populateSprites();
		
		newNut.Rotate();

		foreach(SpriteRenderer sr in newNut.sprites)
		{
			sr.color = invisble;
		}
		
		return newNut;
	}
	
	private void WaitToCanClick()
	{
		if(!canClick) canClick = true;
	}
	
	/// <summary>
	/// Runs when the last top coconut lands: every top coconut stops spinning, its word is set
	/// upright, and its sprites fade in over 0.5 s.
	/// </summary>
	private void enterTweenCompleteTop()
	{
		foreach(Coconut topNut in topNuts)
		{
			topNut.StopRotate();
			topNut.wordSequence.CurrentChild.transform.eulerAngles = Vector3.zero;
			foreach(SpriteRenderer sr in topNut.sprites)
			{
				sr.DOColor(Color.white, 0.5f).SetEase(Ease.Linear);
			}
		}
	}
	
	/// <summary>
	/// Bottom coconuts stop and straighten but stay transparent; only matched syllables are
	/// revealed later.
	/// </summary>
	private void enterTweenCompleteBottom()
	{
		foreach(Coconut bottomNut in bottomNuts)
		{
			bottomNut.StopRotate();
			bottomNut.wordSequence.CurrentChild.transform.eulerAngles = Vector3.zero;
		}

		askSylable();

		canClick = true;
	}
	
	private void askSylable()
	{
		badClicks = new List<Coconut>();
		bottomNuts[sylablesToAsk[currentAskingSylableIndex]].doBlink();
	}
	
	/// <summary>
	/// A match compares the names of the syllable objects selected on the clicked coconut and on
	/// the asked bottom coconut, so syllable objects sharing a name count as the same.
	/// </summary>
	private void doNutClick(Coconut target, MouseEventType type)
	{
		if(type == MouseEventType.UP && canClick)
		{
			if (goodClickNuts.Contains(target))
			{
				return;
			}

			int wordIndex = target.wordSequence.CurrentChildIndex;

			if(target.words[wordIndex].CurrentChild.name == bottomNuts[sylablesToAsk[currentAskingSylableIndex]].words[wordIndex].CurrentChild.name)
			{
				goodClickNuts.Add(target);
				badClickNuts.Clear();
				sManager.Play(goodFXClip);

				Debug.Log("good click");
				
				Coconut bottomnut = bottomNuts[sylablesToAsk[currentAskingSylableIndex]];
				bottomnut.stopBlink();
				
				// Indexes the bottom coconut's sprites by syllable number, so that array's order
				// is expected to follow syllable order under the word.
				Tweener colorTween = bottomnut.sprites[sylablesToAsk[currentAskingSylableIndex]].DOColor(Color.white, 0.5f).SetEase(Ease.Linear);
				
				// With 3 syllables the third good click makes this 3, equal to
				// sylablesToAsk.Length, which ends the word.
				currentAskingSylableIndex++;
				
				SpriteRenderer[] allSprites = target.GetComponentsInChildren<SpriteRenderer>();
				
				foreach(SpriteRenderer sr in allSprites)
				{
					sr.DOFade(0, 0.7f).SetEase(Ease.Linear);
				}
				
				if(currentAskingSylableIndex == sylablesToAsk.Length)
				{
					canClick = false;
					
					Debug.Log("word done!");
					
					// The word finishes only once the last syllable has fully faded in.
					colorTween.OnComplete(wordDone);
				}
				
				else
				{
					askSylable();
				}
			}
			else
			{
				if(badClicks.Contains(target))
				{
					return;
				}

				if (badClickNuts.Contains(target))
				{
					return;
				}
				else
				{
					badClickNuts.Add(target);
					sManager.Play(badFXClip);
				}

				Debug.Log("bad click!");
				
				// decreaseLifes returns the lives left; at zero or below, clicks stop and die(0)
				// ends the game.
				if(lifeHUD.decreaseLifes() <= 0)
				{
					canClick = false;

					Debug.Log("End Game Bad");

					die(0);

					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the last coconut's exit tween gets doneRollOut, so its arrival triggers cleanup; each
	/// tween's time comes from TimeCalculator.
	/// </summary>
	private void wordDone()
	{
		Tweener tempTween = null;
		
		for(int i = 0; i < bottomNuts.Count; i++)
		{
			float time    = tCalc.calcTime(bottomNuts[i].transform.position, exit[i].position);
			tempTween     = bottomNuts[i].transform.DOMove(exit[i].position, time).SetEase(Ease.Linear);
			bottomNuts[i].Rotate();
		}
		
		tempTween.OnComplete(doneRollOut);	
	}
	
	/// <summary>
	/// Destroying both rows by the same index relies on putQ adding one top and one bottom coconut
	/// per syllable.
	/// </summary>
	private void doneRollOut()
	{
		for(int i = 0; i < bottomNuts.Count; i++)
		{
			Destroy(bottomNuts[i].gameObject);
			Destroy(topNuts[i].gameObject);
		}
		
		putQ();
	}
}
