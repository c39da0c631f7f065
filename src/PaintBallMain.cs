/*
 * Runs a paintball round game. Each round picks a character, marks one or two boxes for Words
 * group 0, and fills the rest from group 1. A bullet hitting a box whose word name contains "good"
 * costs a life. A bullet hitting any other box knocks that box away and counts toward goodHits.
 * Once every non-marked box is gone, CheckGame either ends the game with die(1) or starts a fade,
 * and the fade's VISIBLE event calls SetBoxWord to build the next round. Bullets hitting a
 * character body switch it to pose 2 for two seconds.
 */
using System.Collections.Generic;
using EduUtils.Visual.FadeScreen;
using EduUtils.Common;
using EduUtils.Sound;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Interface;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Events;
using UnityEngine;


public class PaintBallMain : MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;
	/// <summary>
	/// Lets BulletHit handle only one knock-out at a time. A good hit clears it, and DisableBox
	/// sets it again a second later.
	/// </summary>
	public bool canHit = true;
	public ObjectSequence Characters;
	public ObjectSequence Words;
	public Transform[] Bodyes;
	public ParticleSystemCleaner starsFX;
	public GunController gun;
	public Transform[] Boxes;
	public float force;
	[Range(1,6)]
	public int maxRounds;

	[ReadOnly()]
	
	public int currentRoundIndex;

	private Randomizer goodRandom;
	private Randomizer badRandom;
	private Randomizer characterRandom;
	private Transform box;
	/// <summary>
	/// Positions captured in Start. They are restored each round because knocked boxes are moved by
	/// force.
	/// </summary>
	private Vector3[] BoxesInitPosition;
	
	private int goodHits;
	private int maxGoodWords;
	private List<ObjectSequence> SpawnedWords;
	/// <summary>
	/// Boxes already hit on a "good" word. Further hits on them are ignored for the rest of the
	/// round, so each such box costs at most one life.
	/// </summary>
	private List<Transform> BadShoots;
	private FadeScreen fScreen;
	private ObjectSequence body;
	private Coroutine resetBodyRoutine;

	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	
	private void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX,"SFX");
		badFXClip = sManager.addSound(badFX,"SFX");
		// The word pools come from the children of saved components 0 and 1 of Words, matching the
		// group index set on each box.
		goodRandom = new Randomizer(Words.GetSavedComponentAt<ObjectSequence>(0).children);
		badRandom = new Randomizer(Words.GetSavedComponentAt<ObjectSequence>(1).children);
		characterRandom = new Randomizer(0,1);
		
		BoxesInitPosition = new Vector3[Boxes.Length];
		

		for (int i = 0; i < Boxes.Length; i++)
		{
			BoxesInitPosition[i] = Boxes[i].transform.position;
			Boxes[i].gameObject.AddComponent<ColliderEventSystem>().TriggerEntered +=BulletHit;
		}

		foreach (Transform b in Bodyes)
		{
			b.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += bodyHit;
		}
		
		fScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE,"foreground9");
		fScreen.FadeEvent+=FScreenEvent;
		
		SetBoxWord();    
	}

	void bodyHit(ColliderEventSystem eventTarget,Collider2D other)
	{
		if(other.tag != "bullet") return;
		
		
		Destroy(other.gameObject);
		
		// The running resetBody is stopped, so only the latest hit's timer resets the body.
		if (resetBodyRoutine != null) StopCoroutine(resetBodyRoutine);
		
		body.setCurrentChildIndex(2);
		resetBodyRoutine = StartCoroutine(resetBody());

	}

	IEnumerator resetBody()
	{
		yield return new WaitForSeconds(2);
		body.setCurrentChildIndex(0);
	}

    

	void FScreenEvent(FadeScreen target, FadeState state)
	{
		if(state == FadeState.VISIBLE) SetBoxWord();

	}


	void SetBoxWord()
	{
		SpawnedWords = new List<ObjectSequence>();
		BadShoots = new List<Transform>();


		Characters.setCurrentChildIndex(characterRandom.getRandom(true));
		
		gun.canShoot = true;

		// Taken from the chosen character each round. bodyHit, BulletHit and DoneEfect change its
		// pose.
		body = Characters.CurrentChild.GetComponentInChildren<ObjectSequence>();

		// The integer Random.Range excludes 3, so maxGoodWords is 1 or 2.
		maxGoodWords = Random.Range(1,3);
		
		// Values drawn from boxRandom are used as box indexes.
		Randomizer boxRandom = new Randomizer(Boxes);

		List<int> goodBoxIndexes = new List<int>();
		for (int i = 0; i < maxGoodWords; i++)
		{
			// getRandom(false) draws without repeats, so the indexes are distinct, which CheckGame's
			// count depends on.
			goodBoxIndexes.Add(boxRandom.getRandom(false));
		}
		
		// Each box is reactivated, given a solid collider again, moved back to its start position
		// and has its splash, child 3, hidden.
		for (int i = 0; i < Boxes.Length; i++)
		{
			Boxes[i].gameObject.SetActive(true);
			Boxes[i].GetComponent<PolygonCollider2D>().isTrigger = false;
			Boxes[i].transform.position = BoxesInitPosition[i];
			Boxes[i].transform.GetChild(3).gameObject.SetActive(false);
			ObjectSequence boxWords = Instantiate(Words, Boxes[i].transform.position, Quaternion.identity);
			boxWords.setCurrentChildIndex(goodBoxIndexes.Contains(i) ? 0 : 1);
			// BulletHit reads this words object as child 4, so each box needs four children of its
			// own ahead of it.
			boxWords.transform.SetParent(Boxes[i]);
			boxWords.transform.localPosition = new Vector3(0,-0.1f,0);
			
			ObjectSequence word = boxWords.GetCurrentSavedComponent<ObjectSequence>();
			word.setCurrentChildIndex(goodBoxIndexes.Contains(i) ? goodRandom.getRandom(false):badRandom.getRandom(false));

			SpawnedWords.Add(boxWords);
		}
		
		
		canHit = true;
		Debug.Log("Ask for "+(Boxes.Length-goodBoxIndexes.Count)+" bad boxes and "+goodBoxIndexes.Count+" good boxes!");
	}

	void BulletHit(ColliderEventSystem eventTarget,Collider2D other)
	{
		
		// The bullet is destroyed even when the hit is ignored below.
		if (other.tag != "bullet") return;
		Destroy(other.gameObject);
		
		if(!canHit || BadShoots.Contains(eventTarget.transform))return;
		canHit = false;

		ObjectSequence word = eventTarget.transform.GetChild(4).GetComponent<ObjectSequence>();
		
		ObjectSequence splash = eventTarget.transform.GetChild(3).GetComponent<ObjectSequence>();
		
		splash.gameObject.SetActive(true);
		// The splash takes the bullet's current child index.
		splash.setCurrentChildIndex(other.GetComponent<ObjectSequence>().CurrentChildIndex);

		if (word.CurrentChild.name.Contains("good"))
		{
			sManager.Play(badFXClip);
			canHit = true;
			body.setCurrentChildIndex(2);
			resetBodyRoutine = StartCoroutine(resetBody());
			
			BadShoots.Add(eventTarget.transform);
			if (lifeHUD.decreaseLifes() <= 0)
			{
				canHit = false;
			    Debug.Log("End Game Bad");    
		        die(0);
			}
		    
		}
		else
		{
			// The box gets a rightward impulse and a trigger collider, and the gun stays disabled
			// until CheckGame runs.
			sManager.Play(goodFXClip);
			goodHits++;
			gun.canShoot = false;
			
			box = eventTarget.transform;
			
			body.setCurrentChildIndex(1);
			
			Rigidbody2D rb = box.GetComponent<Rigidbody2D>();
			rb.AddForce(Vector2.right*force,ForceMode2D.Impulse);
			box.GetComponent<PolygonCollider2D>().isTrigger = true;
			
			StartCoroutine( DisableBox());

			ParticleSystemCleaner p = Instantiate(starsFX,eventTarget.transform.position,Quaternion.identity);
			// When the stars effect finishes, DoneEfect puts the body back to pose 0.
			p.ParticleSystemDone += DoneEfect;

			Debug.Log("Good!");
		}
	}

	void DoneEfect(ParticleSystemEvent target)
	{
		body.setCurrentChildIndex(0);
	}

	/// <summary>
	/// Works on the box field, which holds the most recent knocked box; canHit being false keeps
	/// another from replacing it meanwhile.
	/// </summary>
	IEnumerator DisableBox()
	{
		yield return new WaitForSeconds(1);
		box.gameObject.SetActive(false);
        canHit = true;
        CheckGame();
	}

	void CheckGame()
	{
		// With 5 boxes and maxGoodWords 2, the round ends after 3 knock-outs.
		if (goodHits >= Boxes.Length - maxGoodWords)
		{
			goodHits = 0;
			currentRoundIndex++;
			Debug.Log("Good....Load next round!");
			canHit = false;
            if(SpawnedWords.Count != 0)
            foreach (ObjectSequence o in SpawnedWords)
            {
                
                Destroy(o.gameObject);
            }
            
            // With maxRounds 3, the game ends after the third round. Otherwise the half-second
            // fade in and out leads to SetBoxWord.
            if (currentRoundIndex >= maxRounds)
            {
	            Debug.Log("END GAME GOOD!");
	            die(1);
            }
            else
	            fScreen.FadeInOut(.5f,.5f);
		}
		else
		{
			// The round continues, so the gun is enabled again.
			gun.canShoot = true;
		}
	}
	
	
}
