/*
 * Runs a quiz round in which several trees each show a sentence, and exactly one tree holds a
 * sentence from the good set. Clicks on the trees reach DoCheck, which locks input and records the
 * answer. After 0.5 s, DoTarzanAnim shakes that tree's banana and sends a spawned banana into the
 * basket (Cos) or onto Tarzan's head. A correct answer restarts SequenceDisplay, which lifts the
 * trees and calls PutQ for the next round. A wrong answer costs a life, and ResetTarzanPosition
 * then unlocks clicks; canClick, goodAnswr and targetIndex carry the state between these delayed
 * callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;

public class BananaKingCollector :MainGameScript {

	public LifeHUD lifeHud;

	public AudioClip  ClickFX;
	public AudioClip  GoodFX;
	public AudioClip  BadFX;

	public Transform Tarzan;
	public Transform Cos;
	public Transform Head;
	public ObjectSequence Banana;

	public Transform[] Banane;
	public ObjectSequence[] TreeSentenceSequence; 

	private Randomizer GoodSentenceRandom;
	private Randomizer GoodTreeRandom;
	private Randomizer BadSentenceRandom;
	private int goodTreeIndex;
	private int BadSentenceIndex;

	private Animator anim;


	private Vector3 TarzanInitPosition;
	public bool canClick; 
	[ReadOnly]
	public int Asked;
	public int ToAsk;

	public float posY;

	/// <summary>
	/// d, str and vibr are passed to DOShakeRotation as duration, strength and vibrato for the
	/// clicked banana.
	/// </summary>
	public float d;
	public float str;
	public int vibr;
	private bool goodAnswr;
	private int targetIndex;
	private SoundManager sManager; 
	private SoundClip ClickFXClip;
	private SoundClip GoodFXClip;
	private SoundClip BadFXClip;

	// Use this for initialization
	void Start () {
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		ClickFXClip = sManager.addSound (ClickFX, "SFX");
		GoodFXClip = sManager.addSound (GoodFX, "SFX");
		BadFXClip= sManager.addSound (BadFX, "SFX"); 
		anim = Tarzan.GetComponent<Animator> ();
		TarzanInitPosition = Tarzan.position; 

		// Good and bad sentences are child indices of the same ObjectSequence, so any tree can
		// show either kind.
		GoodTreeRandom = new Randomizer (0, 2, true);  

		GoodSentenceRandom = new Randomizer (0, 9, true);
		BadSentenceRandom = new Randomizer (10, 26, true);

		foreach (var t in TreeSentenceSequence) {
			// Every tree routes its mouse events to DoCheck, so a click target is always an
			// element of TreeSentenceSequence.
			t.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += new GenericMouseEvent<ObjectSequence>.MouseDelegate(DoCheck);
		} 

		PutQ (); 
	}
	void PutQ()
	{
		if (Asked >= ToAsk) { 
			Debug.Log ("END GAME GOOD!"); 
			die (1);
			return;
		}
		goodAnswr = false;
		goodTreeIndex = GoodTreeRandom.getRandom (false);

		int goodTreeSentence = GoodSentenceRandom.getRandom (false);

		TreeSentenceSequence [goodTreeIndex].setCurrentChildIndex (goodTreeSentence);

		for (int i = 0; i < TreeSentenceSequence.Length; i++) {
			if (i != goodTreeIndex) {
				// Each wrong tree draws its own bad sentence, and the field ends up holding only
				// the last one.
				BadSentenceIndex = BadSentenceRandom.getRandom (false);
				TreeSentenceSequence [i].setCurrentChildIndex (BadSentenceIndex);
			}
			// Colliders are turned back on here because a wrong click disables the clicked tree's
			// collider.
			TreeSentenceSequence [i].GetComponent<PolygonCollider2D> ().enabled = true;

		} 

		StartCoroutine(SequenceDisplay ());

	}

	IEnumerator SequenceDisplay()
	{
		yield return new WaitForSeconds (0.2f);
		// On the first question Asked is 0, so the trees stay still and clicking opens after 0.2
		// s.
		if (Asked != 0) {
			for (int i = 0; i < TreeSentenceSequence.Length; i++) {
			// After a correct answer the trees rise to local Y 2. PutQ then clears goodAnswr,
			// swaps the sentences, and the next run brings the trees back to 0.
			TreeSentenceSequence[i].transform.DOLocalMoveY (goodAnswr ? 2 : 0, 1).SetEase (goodAnswr ? Ease.InOutBack : Ease.OutBack);
			yield return new WaitForSeconds(0.2f); 
			} 
			// Waits out the last one-second tween plus the stagger again; with 3 trees this is 1.6
			// s.
			yield return new WaitForSeconds(1f + TreeSentenceSequence.Length*0.2f); 
		}
		if (goodAnswr) {
			PutQ ();
		} else {
			canClick = true; 
		}
	}



	void DoCheck(ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK && canClick) {
			targetIndex = System.Array.IndexOf (TreeSentenceSequence, target);
			sManager.Play (ClickFXClip);
			canClick = false;
			if (targetIndex == goodTreeIndex) {
				goodAnswr = true; 
				Asked++;
				Debug.Log ("Good!"); 
			} else {
				target.GetComponent<PolygonCollider2D> ().enabled = false;
				Debug.Log ("Bad!");
			}
			// Called by name with a 0.5 s delay, so the click sound plays before Tarzan reacts.
			Invoke ("DoTarzanAnim", 0.5f); 
		}
	}

	void DoTarzanAnim()
	{
		// For index 1 Tarzan does not walk; every other index first moves him to the x of the
		// tree's parent.
		if (targetIndex != 1) {
			anim.Play ("moving_tarzan", 0);
			Tarzan.DOMoveX (TreeSentenceSequence [targetIndex].transform.parent.position.x, 1).SetEase (Ease.Linear).OnComplete (() => {
				anim.Play ("idle_tarzan"); 

				Banane [targetIndex].transform.DOShakeRotation (d, str, vibr).OnComplete (() => {
					// The banana appears at the tree's x and height posY; child 0 is the good
					// banana and child 1 is the bad one.
					ObjectSequence tempBanana = Instantiate (Banana, new Vector3 (TreeSentenceSequence [targetIndex].transform.parent.position.x, posY, 0), Quaternion.identity);
					if (goodAnswr) {
						tempBanana.setCurrentChildIndex (0);
						tempBanana.transform.DOMove (Cos.transform.position, 0.5f).OnComplete (() => {
							sManager.Play (GoodFXClip);

							Destroy (tempBanana.gameObject); 
							// SequenceDisplay, not this method, unlocks clicks or asks the next
							// question after a correct answer.
							StartCoroutine(SequenceDisplay ());
							Invoke ("ResetTarzanPosition", 0.2f); 
						}); 
					} else {
						tempBanana.setCurrentChildIndex (1); 
						tempBanana.transform.DOMove (Head.transform.position, 0.5f).OnComplete (() => {
							sManager.Play (BadFXClip);

							Destroy (tempBanana.gameObject);
							anim.Play ("bad_tarzan", 0); 
							// When no lives remain, die(0) runs and the reset is skipped, so
							// canClick stays false.
							if (lifeHud.decreaseLifes () <= 0) { 
								Debug.Log ("Bad!"); 
								die (0);
								return;
							}
							Invoke ("ResetTarzanPosition", 1f); 

						}); 
					}

				}); 

			}); 
		} else {
			Banane [targetIndex].transform.DOShakeRotation (d, str, vibr).OnComplete (() => {
				ObjectSequence tempBanana = Instantiate (Banana, new Vector3 (TreeSentenceSequence [targetIndex].transform.parent.position.x, posY, 0), Quaternion.identity);
				if (goodAnswr) {
					tempBanana.setCurrentChildIndex (0); 
					tempBanana.transform.DOMove (Cos.transform.position, 0.5f).OnComplete (() => {
						sManager.Play (GoodFXClip);

						Destroy (tempBanana.gameObject);
						StartCoroutine(SequenceDisplay ());
						Invoke ("ResetTarzanPosition", 0.2f);
					}); 
				} else {
					tempBanana.setCurrentChildIndex (1); 
					tempBanana.transform.DOMove (Head.transform.position, 0.5f).OnComplete (() => {
						sManager.Play (BadFXClip);

						Destroy (tempBanana.gameObject);
						anim.Play ("bad_tarzan", 0); 
						if (lifeHud.decreaseLifes () <= 0) { 
							Debug.Log ("Bad!"); 
							die (0);
							return;
						}
						Invoke ("ResetTarzanPosition", 1f); 

					}); 
				}

			}); 
		}
	}

	void ResetTarzanPosition()
	{
		if (targetIndex != 1) {
			anim.Play ("moving_tarzan", 0);
			Tarzan.DOMove (TarzanInitPosition, 0.75f).SetEase (Ease.Linear).OnComplete (() => {
				anim.Play ("idle_tarzan"); 
				// Only a wrong answer reopens clicks here; after a right answer SequenceDisplay
				// handles input.
				if (!goodAnswr) {
					canClick = true;
				}
			});
		} else {
			anim.Play ("idle_tarzan");
			if (!goodAnswr) {
				canClick = true;
			}
		}
	}
}
