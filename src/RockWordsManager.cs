/*
 * Runs a sentence-building round: rocks in rows each carry a word, the player clicks the right
 * word in each row, Tarzan jumps onto it and the word slides into a growing sentence. Word objects
 * are named "row_choice", where choice 1 is correct and choice 2 costs a life. PutQuestion lays
 * out rocks and words for a random word set; after six correct rows CheckLevel waits a second and
 * starts the next set, and once toAsk sets are done Tarzan jumps to the beach and die(1) ends the
 * game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class RockWordsManager : EduUtils.Interface.MainGameScript
{
	public AudioClip goodFX;
	public AudioClip badFX;

	public Transform tarzan;
	public Animator tarzanAnim;
	public Transform rockPositions;
	public Transform firstWord;
	public Transform beach;

	public ObjectSequence rockPrefab;
	public LifeHUD life;

	public int toAsk;

	[ReadOnly]
	public int asked = 0;
	[ReadOnly]
	public int currentRow;

	/// <summary>
	/// Randomizer over the word sets, which are the children of the rock prefab.
	/// </summary>
	private Randomizer wordsSetRandom;
	/// <summary>
	/// Word placed last in the sentence; MoveWord lines the next one up to its right.
	/// </summary>
	private GameObject lastWord;
	/// <summary>
	/// Empty rock placed under Tarzan's start point from the second set on.
	/// </summary>
	private ObjectSequence rockToStartOn;
	private Vector3 tarzanStartLevelPosition;
	private bool canClick;

	private List<GameObject> badWordClick = new List<GameObject>();
	private List<ObjectSequence> rockOnScreen = new List<ObjectSequence>();

	private SoundManager sManager;
	private SoundClip goodFXClip, badFXClip;

	// Use this for initialization
	void Start () 
	{
		SoundManager.reset();
		
		sManager = SoundManager.getInstance();
		
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip  = sManager.addSound(badFX,  "SFX");

		tarzanStartLevelPosition = tarzanAnim.transform.position;
		wordsSetRandom = new Randomizer(rockPrefab.children, false);
		
		PutQuestion();
	}

	private void doWordClick(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.UP)
		{
			if(!canClick) return;
			if(badWordClick.Contains(target)) return;

			// A name such as "3_2" gives row 3, choice 2; clicks in other rows do nothing.
			string[] words = target.name.Split('_');
			int rowIndex   = System.Convert.ToInt32(words[0]);
			int wordIndex  = System.Convert.ToInt32(words[1]);

			if(wordIndex == 1 && currentRow == rowIndex)
			{
				sManager.Play(goodFXClip);
				
				// Clicks stay off during the jump until CheckLevel switches them on or moves to
				// the next set.
				canClick = false;
				Debug.Log("good");
				RemoveWordFrame(target);
				StartCoroutine(MoveTarzan(target));
				MoveWord(target);
				// Incremented last, because RemoveWordFrame and MoveWord both still read the row
				// just answered.
				currentRow++;
			}

			if(wordIndex == 2 && currentRow == rowIndex)
			{
				sManager.Play(badFXClip);
				
				badWordClick.Add(target);
				Debug.Log("bad");
				TakeLife();
				StartCoroutine(TarzanBad());
			}
		}
	}

	private void TakeLife()
	{
		if(life.decreaseLifes() <= 0)
		{
			canClick = false;
			Debug.Log("End Game Bad");
			die(0);
		}
	}

	private IEnumerator TarzanBad()
	{
		tarzanAnim.Play("bad_tarzan");
		yield return new WaitForSeconds(1);
		// Idle is restored only if clicks are still allowed, so it does not override a jump or the
		// game's end.
		if(canClick)
			tarzanAnim.Play("idle_tarzan");
	}

	/// <summary>
	/// Scans every MouseEventSystem object in the scene; for each whose name has the current row,
	/// it hides the last child of the word's grandparent and every other word of that row. Each
	/// such object needs a number before its first underscore.
	/// </summary>
	private void RemoveWordFrame(GameObject target)
	{
		foreach(MouseEventSystem w in FindObjectsOfType<MouseEventSystem>())
		{
			if(w.transform.parent != null)
			{
				Transform p = w.transform.parent.parent;
				string[] words = w.name.Split('_');
				if(currentRow == int.Parse(words[0]))
				{
					p.GetChild(p.childCount - 1).gameObject.SetActive(false);
					if(target != w.gameObject)
						w.gameObject.SetActive(false);
				}

			}
		}
	}

	private IEnumerator MoveTarzan(GameObject target)
	{
		// Lands half a unit above the word in a 0.5 s jump, matching the wait below.
		Vector3 tarzanJumpPosition = new Vector3(target.transform.position.x, target.transform.position.y + .5f);
		tarzanAnim.transform.DOJump(tarzanJumpPosition, 2f, 1, .5f).SetEase(Ease.Linear);
		tarzanAnim.Play("jumping_tarzan");

		yield return new WaitForSeconds(0.5f);

		tarzanAnim.Play("idle_tarzan");
		CheckLevel();
	}

	private void MoveWord(GameObject target)
	{
		if(lastWord == null)
			lastWord = target;
		
		SpriteRenderer targetSprite = target.GetComponent<SpriteRenderer>();
		SpriteRenderer lastSprite   = lastWord.GetComponent<SpriteRenderer>();
		// Centre gap: both half widths plus 0.25, e.g. last word at x = 2 with half width 0.6 and
		// a new half width 0.4 gives 2 + 0.6 + 0.4 + 0.25 = 3.25.
		float targetSize       = targetSprite.bounds.extents.x + lastSprite.bounds.extents.x + .25f;
		float xPosition        = currentRow == 1 ? firstWord.transform.position.x : lastWord.transform.position.x + targetSize;
		Vector3 moveToPosition = new Vector3(xPosition, firstWord.position.y + target.transform.localPosition.y);

		target.transform.DOMove(moveToPosition, 0.5f).SetEase(Ease.Linear);

		lastWord = target;
	}

	private void CheckLevel()
	{
		// currentRow starts at 1 and rises with each correct row, so it passes 6 after the sixth.
		if(currentRow > 6)
		{
			StartCoroutine(NextQuestion());
		}
		else
		{
			canClick = true;
		}
	}
	
	private IEnumerator NextQuestion()
	{
		yield return new WaitForSeconds(1);
		PutQuestion();
	}

	private void PutQuestion()
	{
		// Incremented first: with toAsk = 3 the calls see 1, 2 and 3 and play sets, and the fourth
		// sends Tarzan to the beach.
		asked++;

		if(asked > toAsk)
		{
			tarzanAnim.Play("jumping_tarzan");

			tarzanAnim.transform.DOJump(beach.position, 2f, 1, .5f).SetEase(Ease.Linear).OnComplete(EndGame);

			return;
		}
		
		int wordSet = wordsSetRandom.getRandom();

		foreach (ObjectSequence rock in rockOnScreen) {
			Destroy(rock.gameObject);
		}

		rockOnScreen.Clear();

		if(rockToStartOn != null)
			Destroy(rockToStartOn.gameObject);

		CreateRocks(wordSet);
		PutWordOnStone(wordSet);

		tarzanAnim.transform.position = tarzanStartLevelPosition;
		
		// On the last set the beach is moved to the mirrored x, given a new rotation and shown,
		// since the final jump lands on it.
		if(asked == toAsk)
		{
			beach.position = new Vector3(beach.position.x * -1, 0, 0);
			beach.localRotation = new Quaternion(0, 180, 0, 0);
			beach.gameObject.SetActive(true);
		}

		currentRow = 1;

		canClick = true;
	}

	private void EndGame()
	{
		tarzanAnim.Play("idle_tarzan");
		Debug.Log("End game good");

		die(1);
	}
	
	/// <summary>
	/// Places one rock at rockPositions child 0, then a pair at children i and i + 1 for each odd
	/// i, so that container needs an odd child count. A coin flip picks which position of the pair
	/// enters rockOnScreen first, and list order decides which word goes where.
	/// </summary>
	private void CreateRocks(int wordSet)
	{
		ObjectSequence rockLevel;
		
		if(asked != 1)
		{
			beach.gameObject.SetActive(false);

			Vector3 startPosition  = new Vector3(tarzanStartLevelPosition.x, -1.12f);
			rockToStartOn = Instantiate(rockPrefab, startPosition, Quaternion.identity);
			foreach (Transform child in rockToStartOn.transform)
			{
				Destroy(child.gameObject);
			}
		}

		rockLevel = Instantiate(rockPrefab, rockPositions.GetChild(0).position, Quaternion.identity);
		rockOnScreen.Add(rockLevel);

		float randomRock = 0f;
		
		for (int i = 1; i < rockPositions.childCount; i+=2) {
			randomRock = Random.Range(0f, 1f);

			rockLevel = Instantiate(rockPrefab, rockPositions.GetChild(randomRock < .5f ? i : i + 1).position, Quaternion.identity);
			rockOnScreen.Add(rockLevel);
			
			rockLevel = Instantiate(rockPrefab, rockPositions.GetChild(randomRock < .5f ? i + 1 : i).position, Quaternion.identity);
			rockOnScreen.Add(rockLevel);
		}
		
	}

	/// <summary>
	/// Rock i shows the i-th word of the set, index capped at 8. At even positions after 0, a word
	/// from a new row or a repeated name hides that rock and steps back, e.g. after 3_1 at position
	/// 3, 4_1 at position 4 is hidden and position 5 shows 4_1.
	/// </summary>
	private void PutWordOnStone(int wordSet)
	{
		
		string[] objWords;
		string previousName = string.Empty;
		int row     = 0;
		int previousRow = 0;
		int wordRow = 0;
		
		for(int i = 0; i < rockOnScreen.Count; i++)
		{
			rockOnScreen[i].setCurrentChildIndex(wordSet);

			ObjectSequence words = rockOnScreen[i].CurrentChild.GetComponent<ObjectSequence>();
			words.setCurrentChildIndex(wordRow);

			objWords = words.CurrentChild.name.Split('_');
			row = int.Parse(objWords[0]);

			if(i % 2 == 0)
			{
				if(previousRow != row || previousName == words.CurrentChild.name)
				{
					if(i != 0)
					{
						rockOnScreen[i].gameObject.SetActive(false);
						wordRow--;
					}
				}
			}

			previousRow = row;

			if(wordRow < 8)
				wordRow++;
			
			if(words.CurrentChild != null)
				words.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doWordClick;

			previousName = words.CurrentChild.name;
		}
	}
}
