/*
 * Runs rounds on a board of word slots. A schema picks one category, correctWords slots get words
 * of that category and the other slots get words from other categories. The player clicks the
 * matching words. Players take turns of gamePerCharacter rounds each, chosen through the selector,
 * and putQ saves each turn's net score into endScreen.characters. A good click runs doGoodAnim,
 * which hides the slot and calls putQ once the round's words are all found. After toAsk rounds,
 * EndGame checks scoreOverall against a threshold.
 */
using System.Collections;
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using DG.Tweening;

public class ArrowGame : MainGameScript 
{
	[SerializeField] private LifeHUD life;

	public int correctWords=4;
	public AudioClip goodFX;
	public AudioClip badFX;
	public PlayerSelectionScreen selector;
	public RaceEndScreen endScreen;
	public ObjectSequence[] wordsOnBoard;
	public ObjectSequence schema;
	public Transform arrow;
	public int gamePerCharacter;
	public int toAsk=3;

	int selectedPlayer;
	bool canClick;
	Randomizer schemaRandom;
	List<GridPoint> chosenBadWords;
	int currentSchemaIndex;
	List<GameObject> badClicks;
	Vector3 arrowInitPosition;
	int asked;
	int goodClicks;
	int characterOrder;
	int goodClicksPerCharacter;
	int scoreOverall;
	Color transparent=new Color(1,1,1,0);

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	// Use this for initialization
	void Start ()
    {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");

		selector.PlayerSelected += doPlayerSelected;
		selector.Init ();
		arrowInitPosition = arrow.position;
		foreach (ObjectSequence item in wordsOnBoard) 
		{
			// Each board slot holds one ObjectSequence per category, and each category holds word
			// objects. doWordClick relies on this depth: a clicked word's grandparent is its slot,
			// whose CurrentChildIndex is the category it shows.
			foreach (ObjectSequence cat in item.SavedComponents) 
			{
				foreach (GameObject word in cat.children) 
				{
					word.AddComponent<MouseEventSystem> ().MouseEvent += doWordClick;
				}
			}
		}
		canClick = false;
		schemaRandom = new Randomizer (schema.children, false);
		putQ ();
	}

	void doPlayerSelected(int selected)
	{
		selectedPlayer = selected;
		canClick=true;
	}

	void doWordClick(GameObject target,MouseEventType type)
	{
		if(type == MouseEventType.DOWN && canClick)
		{
			ObjectSequence catHolder = target.transform.parent.parent.gameObject.GetComponent<ObjectSequence> ();
			if (catHolder.CurrentChildIndex == currentSchemaIndex) 
			{
				canClick = false;
				goodClicksPerCharacter++;
				scoreOverall++;
				sManager.Play(goodFXClip);
				Debug.Log ("good click!");
				arrow.LookAt2D (target.transform);
				StartCoroutine (doGoodAnim (catHolder));
			} 
			else 
			{
				// A wrong word costs a point and a life only once per round, because putQ
				// recreates badClicks.
				if (!badClicks.Contains (target)) 
				{
					scoreOverall--;
					// goodClicksPerCharacter is the turn's net score and may drop below zero here;
					// putQ clamps it to 0 when saving.
					goodClicksPerCharacter--;
					sManager.Play(badFXClip);
					badClicks.Add (target);
					Debug.Log ("bad click!");
					if (life.decreaseLifes () <= 0) 
					{
						canClick = false;
						Debug.Log ("End Game Bad");
						die (0);
						return;
					}
				}
			}
		}
	}

	IEnumerator doGoodAnim(ObjectSequence catHolder)
	{
		arrow.DOMove (catHolder.GetCurrentSavedComponent<ObjectSequence> ().CurrentChild.transform.position, 0.5f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (1.1f);
		arrow.gameObject.GetComponent<SpriteRenderer> ().DOColor (transparent, 0.4f).SetEase(Ease.Linear);
		catHolder.GetCurrentSavedComponent<ObjectSequence> ().GetCurrentSavedComponent<SpriteRenderer> ().DOColor (transparent, 0.4f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.4f);
		catHolder.gameObject.SetActive (false);
		arrow.position = arrowInitPosition;
		arrow.eulerAngles = Vector3.zero;
		arrow.gameObject.GetComponent<SpriteRenderer> ().DOColor (Color.white, 0.15f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.15f);
		goodClicks++;
		if (goodClicks >= correctWords) 
		{
			Debug.Log ("level done, asking new set!");
			putQ ();
		} 
		else 
		{
			canClick = true;
		}
	}

	void putQ()
	{
		// A turn ends every gamePerCharacter rounds. With gamePerCharacter 2, the calls with asked
		// 2 and 4 save characters slots 0 and 1, and asked 0 is skipped. This runs before the
		// toAsk check so the last turn is saved too.
		if (asked%gamePerCharacter==0 && asked>0)
		{
			if (goodClicksPerCharacter < 0) 
			{
				goodClicksPerCharacter = 0;
			}
			endScreen.characters [characterOrder].score = goodClicksPerCharacter;
			endScreen.characters [characterOrder].characterIndex = selectedPlayer;
			characterOrder++;
			goodClicksPerCharacter = 0;
		}

		// asked counts rounds already set. With toAsk 3, rounds are set when asked is 0, 1 and 2,
		// and the fourth call ends the game, with EndGame two seconds later.
		if (asked >= toAsk) 
		{
			endScreen.ShowStage ();
			Invoke ("EndGame", 2);
			return;
		}
		
		Randomizer wordRandom = new Randomizer (wordsOnBoard, false);
		chosenBadWords = new List<GridPoint> ();

		currentSchemaIndex = schemaRandom.getRandom (false);
		schema.setCurrentChildIndex (currentSchemaIndex);

		List<int> correct = new List<int> ();
		for (int i = 0; i < correctWords; i++) 
		{
			correct.Add (wordRandom.getRandom(false));
		}

		// Correct slots draw their word index from board slot 0's list for the category, so every
		// slot is expected to hold the same words per category.
		Randomizer wordsChildrenRandom = new Randomizer (wordsOnBoard[0].GetSavedComponentAt<ObjectSequence> (currentSchemaIndex).children, false);
		for(int i=0; i<wordsOnBoard.Length; i++)
		{
			ObjectSequence wordSequence = wordsOnBoard [i];
			if (!correct.Contains (i)) 
			{
				bool conditional = false;
				GridPoint badCoordinates = null;
				// Redraws until the slot shows a category other than the schema's and
				// chosenBadWords, checked with List.Contains, doesn't already hold the
				// category-word pair.
				while (!conditional) 
				{
					wordSequence.setRandomCurrentChildIndex ();
					wordSequence.GetCurrentSavedComponent<ObjectSequence> ().setRandomCurrentChildIndex ();
					badCoordinates = new GridPoint (wordSequence.CurrentChildIndex, wordSequence.GetCurrentSavedComponent<ObjectSequence> ().CurrentChildIndex);
					conditional = wordSequence.CurrentChildIndex != currentSchemaIndex && !chosenBadWords.Contains(badCoordinates);
				}
				chosenBadWords.Add (badCoordinates);
			}
			else 
			{
				wordSequence.setCurrentChildIndex (currentSchemaIndex);
				wordSequence.GetCurrentSavedComponent<ObjectSequence> ().setCurrentChildIndex (wordsChildrenRandom.getRandom(false));
			}
			wordSequence.GetCurrentSavedComponent<ObjectSequence> ().GetCurrentSavedComponent<SpriteRenderer> ().color = Color.white;
			wordSequence.gameObject.SetActive (true);
		}

		badClicks = new List<GameObject>();
		goodClicks = 0;
		// At the start of each turn, including the first, the selector is shown and
		// doPlayerSelected enables clicks; later rounds of a turn enable them at once.
		if (asked%gamePerCharacter == 0) 
		{
			selector.Init ();
		} 
		else 
		{
			canClick = true;
		}
		asked++;
	}
		
	void EndGame()
	{
		// Integer arithmetic: with gamePerCharacter 1 and correctWords 4 the bar is 4*3/2 = 6, and
		// with correctWords 3 it is 9/2 = 4.
		if (scoreOverall < gamePerCharacter * correctWords * 3 / 2) 
		{
			Debug.Log ("End Game Bad");
			die(0);
		}
		else 
		{
			die(1);
			Debug.Log ("End Game Good");
		}
	}
}
