/*
 * Runs rounds in which the player clears a row of letter stones by clicking stones of alternating
 * category. A round starts when CharacterSelectorContent reports a pick: SelectedDone shows that
 * character and PutQ fills the stones, and clicks open on CanClick. After the last stone's
 * particle effect, DoneEffect records the round's wrong clicks per character. It then reopens the
 * selector, or after three rounds shows the podium and ends the game.
 */
using System.Collections.Generic;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Common;
using EduUtils.GameUtil;
using System.Linq;


public class StoneLetterGame : MainGameScript
{
	[SerializeField] private LifeHUD life;

	public AudioClip goodFX;
	public AudioClip badFX;
	public CharacterSelectorContent selector;
	public ParticleSystemCleaner poofFX;
	public ObjectSequence AnimalSequence;
	public ObjectSequence [] StoneSequence;
	public Transform Podium;

	private Randomizer vocaleLetterRandom;
	private Randomizer consoaneLetterRandom;

	public bool canClick;
	int typeIndex;
	/// <summary>
	/// Indices in StoneSequence of stones clicked wrong since the last correct pick; they can't
	/// cost another life until a correct pick clears the list.
	/// </summary>
	List<int> BadTargets;
	int clickedStoneIndex;
	int RoundIndex;
	public int failureIndex;
	bool effect;
	IDictionary<string,int> PodiumStats=new Dictionary<string,int>();

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");

		selector.Init ();
		selector.PlayerSelected += SelectedDone;
		selector.CanClick += StartDone;
		foreach (ObjectSequence obj in StoneSequence) 
		{
			obj.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += StoneClickEvent;
		}
	}
		
	void StartDone()
	{
		canClick = true;
	}

	void SelectedDone(int charIndex)
	{
		AnimalSequence.setCurrentChildIndex (charIndex);
		AnimalSequence.GetCurrentSavedComponent<ObjectSequence> ().setCurrentChildIndex (0);
		RoundIndex++;
		PutQ ();
	}

	void PutQ()
	{
		BadTargets=new List<int>();
		vocaleLetterRandom=new Randomizer(StoneSequence [0].GetSavedComponentAt<ObjectSequence> (0).children, false);
		consoaneLetterRandom=new Randomizer(StoneSequence [0].GetSavedComponentAt<ObjectSequence> (1).children, false);
		List<int> indexList = new List<int>();
		for (int i = 0; i < StoneSequence.Length; i++) 
		{
			indexList.Add (i);
		}
		// The shuffled order takes categories 0, 1, 0, 1 and so on, which splits the stones
		// evenly, with any extra stone in category 0. For example, 5 stones give three of 0 and
		// two of 1. Letters come from stone 0's category lists.
		ArrayUtils.randomizeList<int> (ref indexList);
		for(int i=0;i<StoneSequence.Length;i++)
		{
			StoneSequence [i].gameObject.SetActive (true);
				StoneSequence[indexList[i]].setCurrentChildIndex ((i%2==0)?0:1);
				StoneSequence [indexList [i]].GetCurrentSavedComponent<ObjectSequence> ().setCurrentChildIndex ((i%2==0)?vocaleLetterRandom.getRandom(false):consoaneLetterRandom.getRandom(false));
		}
	}

	void StoneClickEvent(ObjectSequence target,MouseEventType type)
	{
		if (type == MouseEventType.DOWN && canClick) 
		{
			// The first click of a round sets the wanted category to the clicked stone's, so it
			// counts as correct.
			if (clickedStoneIndex==0) 
			{
				typeIndex = target.CurrentChildIndex;
			}
			int index = System.Array.IndexOf (StoneSequence, target);
			if (BadTargets.Contains (index)) 
			{
				return;
			} 
			else 
			{
				if (target.CurrentChildIndex == typeIndex) 
				{
					sManager.Play(goodFXClip);
					clickedStoneIndex++;
					target.gameObject.SetActive (false);
					// The wanted category flips, so stones that were wrong may now be right, and
					// they leave BadTargets.
					BadTargets.Clear ();
					typeIndex=(typeIndex==0)?1:0;
					AnimalSequence.GetCurrentSavedComponent<ObjectSequence> ().setCurrentChildIndex (typeIndex + 1);
					if (clickedStoneIndex >= StoneSequence.Length) 
					{
						effect = true;
					}
					Instantiate (poofFX, target.transform.position, Quaternion.identity).ParticleSystemDone += DoneEffect;
				} 
				else 
				{
					sManager.Play(badFXClip);
					BadTargets.Add (index);
					failureIndex++;
					if (life.decreaseLifes () <= 0) 
					{
						Debug.Log ("End Game Bad");
						canClick = false;
						die (0);
						return;
					}
				}
			}
		}
	}

	void DoneEffect(ParticleSystemEvent target)
	{
		// Every finished poof calls this. Only the round's last one passes, and effect keeps it
		// from running twice.
		if (clickedStoneIndex >= StoneSequence.Length && effect) 
		{
			effect = false;
			// Keyed by the character's object name; Dictionary.Add throws if the same name is
			// recorded twice.
			PodiumStats.Add (AnimalSequence.CurrentChild.name,failureIndex);
			if (RoundIndex >= 3) 
			{
				ShowPodium ();
			} 
			else 
			{
				Debug.Log ("Good. Level end. Load panel!");
				failureIndex = 0;
				clickedStoneIndex = 0;
				selector.Init ();
			}
		}
	}

	void ShowPodium()
	{
		foreach (var item in PodiumStats) 
		{
			Debug.Log (item.Key + " - " + item.Value);
		}
		List<int> PodiumIndexes = PodiumStats.Values.ToList ();

		PodiumIndexes.Sort ();
		Podium.gameObject.SetActive (true);

		ObjectSequence [] ClosePodium = Podium.GetComponentsInChildren<ObjectSequence> ();
		// Each podium slot shows a child drawn from the first slot's children.
		Randomizer podiumRandom = new Randomizer (ClosePodium[0].children, false);
		foreach (ObjectSequence item in ClosePodium) 
		{
			item.setCurrentChildIndex (podiumRandom.getRandom(false));
		}

		Invoke ("EndGame", 2);
	}

	void EndGame()
	{
		Debug.Log ("END GAME GOOD!");
		die (1);
	}
}
