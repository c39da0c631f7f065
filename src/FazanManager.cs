/*
 * Runs a word chain on stones. Stone 0 shows a question word, and the other two stones show its
 * answer and a wrong word in random order. A frame shows the words answered so far. A randomly
 * picked set holds three words per question, and every third question loads a new set; after toAsk
 * sets the game ends with die(1). A click is judged by the number before the first underscore in
 * the word's name, and MoveHand then either moves on or reopens clicks.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FazanManager : MainGameScript 
{
	public AudioClip goodFX;
	public AudioClip badFX;

	public ObjectSequence hand;
	public Transform frameCorrectWords;
	public ObjectSequence [] stoneWords;
	public Transform handLion;

	public LifeHUD life;

	private List<GameObject> badClickWords=new List<GameObject> ();

	private Randomizer setRandom;
	Vector3 handStartPosition;

	/// <summary>
	/// Word indices in the current set for question k: question 3k, answer 3k+1, wrong word 3k+2.
	/// IndexesForNextQuestion adds 3 to each, and LoadNextLevel resets them.
	/// </summary>
	private int questionNumber;
	private int questionAsked;
	private int questionSet;
	/// <summary>
	/// Frame slots for question k: question word at 2k, answer at 2k+1.
	/// </summary>
	private int correctWordQuestionIndex;
	private int answerStone1=1;
	private int answerStone2=2;
	private int correctWordAnswerIndex=1;

	bool canClick;
	public int toAsk;
	[ReadOnly]
	public int asked;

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

		handStartPosition = hand.transform.position;
		setRandom = new Randomizer (stoneWords[0].children, false);
		PutQuestion ();
	}

	void PutQuestion()
	{
		// questionAsked runs 0, 1, 2. At 0 a new set is loaded and asked goes up, so with toAsk 2,
		// sets 1 and 2 are played and the third load ends the game.
		if (questionAsked == 3) 
		{
			questionAsked = 0;
		}

		if (questionAsked == 0) 
		{
			LoadNextLevel ();
			asked++;
		}

		if (asked > toAsk)
		{
			Debug.Log ("End game good");
			die (1);
			return;
		}

		StartCoroutine (PutWordOnStones ());

		// Clicks stay blocked until the stones have faded back in: 0.5s on a fresh set, 1s
		// otherwise (0.5s fade-out plus 0.5s fade-in). It starts before PutWordOnFrame, which
		// advances questionAsked at once on a fresh set.
		StartCoroutine (WaitToClick ());
		StartCoroutine (PutWordOnFrame ());
	}

	IEnumerator PutWordOnStones()
	{
		// answerStone1 is the word the frame shows as the answer; shuffling the pair decides which
		// stone shows it.
		int [] answers = new int[2]{ answerStone1, answerStone2 };
		ArrayUtils.randomize<int> (ref answers);

		if (questionAsked != 0) 
		{
			for (int i = 0; i < stoneWords.Length; i++) 
			{
				ChangeWordColor (stoneWords [i].gameObject, 0, 0.5f);
			}
			yield return new WaitForSeconds (0.5f);
		}

		for (int i = 0; i < stoneWords.Length; i++) 
		{
			stoneWords[i].setCurrentChildIndex (questionSet);
			ObjectSequence stoneSequence = stoneWords[i].GetCurrentSavedComponent<ObjectSequence> ();

			if (i == 0) 
			{
				stoneSequence.setCurrentChildIndex (questionNumber);
			} 
			else 
			{
				stoneSequence.setCurrentChildIndex (answers [i - 1]);
				stoneSequence.CurrentChild.AddComponent<MouseEventSystem> ().MouseEvent += doWordClick;
			}

			ChangeWordColor (stoneWords [i].gameObject, 1, 0.5f);
		}
	}

	IEnumerator WaitToClick()
	{
		yield return new WaitForSeconds ((questionAsked == 0) ? 0.5f : 1f);
		canClick = true;
	}

	IEnumerator PutWordOnFrame()
	{
		if (questionAsked != 0) 
		{
			yield return new WaitForSeconds (0.5f);
		}

		for(int i=0; i<stoneWords.Length; i++)
		{
			// For i 0 the question slot is set and faded in. For the answer stones, the answer
			// slot is set to answerStone1 but stays hidden until MoveHand fades it in on a correct
			// click.
			Transform frameWord = frameCorrectWords.GetChild ((i == 0) ? correctWordQuestionIndex : correctWordAnswerIndex);
			ObjectSequence wordSequence = frameWord.GetComponent<ObjectSequence> ();
			wordSequence.setCurrentChildIndex (questionSet);
			ObjectSequence letterSequence=wordSequence.GetCurrentSavedComponent<ObjectSequence> ();
			letterSequence.setCurrentChildIndex ((i == 0) ? questionNumber : answerStone1);

			if (i == 0) 
			{
				ChangeWordColor (frameWord.gameObject, 1, 0.5f);
			}
		}
		// Advances to the next question's indices once the frame is set; MoveHand depends on this
		// when it reads correctWordAnswerIndex-2.
		IndexesForNextQuestion ();
	}

	void IndexesForNextQuestion()
	{
		questionNumber += 3; 
		answerStone1 += 3;
		answerStone2 += 3;
		correctWordQuestionIndex+=2;
		correctWordAnswerIndex+=2;
		questionAsked++;
	}

	void LoadNextLevel()
	{
		questionNumber = 0;
		answerStone1 = 1;
		answerStone2 = 2;
		correctWordQuestionIndex = 0;
		correctWordAnswerIndex = 1;

		questionSet = setRandom.getRandom (false);
		badClickWords.Clear ();

		for (int j = 0; j < stoneWords.Length; j++) 
		{
			foreach (Transform child in frameCorrectWords) 
			{
				ChangeWordColor (child.gameObject, 0, 0);
			}
		}
	}

	void doWordClick(GameObject target,MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick) 
		{
			// A word already clicked wrong is ignored, so it costs only one life.
			if (badClickWords.Contains (target)) 
			{
				return;
			}

			canClick = false;
			string[] nameParts = target.name.Split ('_');
			// The name's leading number gives the word's role: 2 is wrong, 1 is correct.
			if (System.Convert.ToInt32 (nameParts [0]) == 2) 
			{
				Debug.Log ("bad");
				badClickWords.Add (target);
				TakeLife ();
			}

			StartCoroutine (MoveHand (System.Convert.ToInt32 (nameParts [0])));
		}
	}

	void TakeLife()
	{
		if (life.decreaseLifes () <= 0) 
		{
			Debug.Log ("End Game Bad");
			die (0);
			return;
		}
	}

	IEnumerator MoveHand(int wordInt)
	{
		hand.transform.DOMoveY (handLion.position.y, 0.5f).SetEase (Ease.Linear); //Spustit tam
		yield return new WaitForSeconds (0.5f);
		ObjectSequence handSequence;

		if (wordInt == 1) 
		{
			hand.setCurrentChildIndex (1);
			handSequence = hand.CurrentChild.GetComponent<ObjectSequence> ();
			handSequence.setRandomCurrentChildIndex ();
			// PutWordOnFrame has already advanced correctWordAnswerIndex by 2, so minus 2 is this
			// question's answer slot: for the first question, 3 - 2 = 1.
			GameObject spriteChanger = frameCorrectWords.GetChild (correctWordAnswerIndex-2).gameObject; 
			ChangeWordColor (spriteChanger, 1, 0.5f);
			sManager.Play(goodFXClip);
		}

		if (wordInt == 2) 
		{
			hand.setCurrentChildIndex (2);
			handSequence = hand.CurrentChild.GetComponent<ObjectSequence> ();
			handSequence.setRandomCurrentChildIndex ();
			sManager.Play(badFXClip);
		}
		yield return new WaitForSeconds (0.5f);

		hand.transform.DOMoveY (handStartPosition.y, 0.5f).SetEase (Ease.Linear);
		yield return new WaitForSeconds (1f);
		hand.setCurrentChildIndex (0);

		// A correct answer moves on to the next question; any other value reopens clicks for
		// another try.
		if (wordInt == 1) 
		{
			PutQuestion ();
		}
		else 
		{
			canClick = true;
		}
	}

	/// <summary>
	/// Fades the word the object currently shows in its current set, so callers set the indices
	/// before fading in.
	/// </summary>
	void ChangeWordColor(GameObject wordSets, float alpha, float duration)
	{
		ObjectSequence wordsSequence = wordSets.GetComponent<ObjectSequence> ();
		ObjectSequence letterSequence = wordsSequence.GetCurrentSavedComponent<ObjectSequence> ();
		SpriteRenderer wordSprite = letterSequence.CurrentChild.GetComponent<SpriteRenderer> ();
		wordSprite.DOFade (alpha, duration);
	}
}
