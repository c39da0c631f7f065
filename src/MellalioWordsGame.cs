/*
 * Runs a frog-and-lily word game. After a character is picked, each question plays a voice clip
 * for one word group, fills the lilies chosen as good with words from that group and fills the
 * rest from another group. A right lily makes a frog jump there, and its poof effect calls Next,
 * which spawns another frog or, once no good lilies remain, closes the question. Every
 * gamesPerCharacter questions the character's score is stored in the stage and a new character is
 * picked. After toAsk questions, EndGame decides the result from the overall score.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using DG.Tweening;

using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;

using System.Linq;

public class MellalioWordsGame : MainGameScript{
	
	[SerializeField]
	private LifeHUD life;
	public MellalioStage stage;

	public GameObject reloadButton;

	public AudioClip goodFX;
	public AudioClip badFX;

	public AudioArray[] questionsFX;

	public CharacterSelectorContent SelectorMain;

	public ParticleSystemCleaner poofFX;

	public ObjectSequence[] WaterLily;

	public ObjectSequence Characters;

	public Transform Frog;

	public bool canClick = false;

	[ReadOnly]
	public int asked = 0;
	public int toAsk;
	public int gamesPerCharacter;

	Randomizer goodRandom;

	List<ObjectSequence> BadClicks;
	List<ObjectSequence> goodClicks;
	List<int> goodLilyPositions;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	int soundIndex;

	int goodGroupIndex = 0;
	int goodAnswers = 0;
	int characterIndex = 0;
	int characterOrder = 0;

	AudibleSound currentSound;

	bool isLevelDone = false;

	int scoreOverall = 0;

	Transform frog;
	void Start(){

		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		for(int i = 0; i < questionsFX.Length; i++){
			questionsFX[i].questionsFXClips = sManager.addSounds(questionsFX[i].sounds, "VOICE").ToArray();
		}

		foreach(ObjectSequence seq in WaterLily){
			seq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += WaterLilyClickEvent;
		}

		reloadButton.AddComponent<MouseEventSystem>().MouseEvent += doReloadClick;

		// Lives for the whole game, unlike the per-question randomizers built in PutQ.
		goodRandom = new Randomizer(WaterLily[0].children);

		SelectorMain.PlayerSelected += SelectedDone;
		SelectorMain.Init();

	}

	void SelectedDone(int playerIndex){
		characterIndex = playerIndex;
		// goodAnswers counts per character and is reset with each pick.
		goodAnswers = 0;
		Characters.setCurrentChildIndex(playerIndex);
		PutQ();
	}

	void PutQ(){
		
		isLevelDone = false;

		canClick = true;

		BadClicks = new List<ObjectSequence>();
		goodClicks = new List<ObjectSequence>();
		goodLilyPositions = new List<int>();

		Randomizer posRandom = new Randomizer(WaterLily);
		// Draws WaterLily.Length/2 lily indexes, e.g. 3 of 6, as the good positions.
		for(int i = 0; i < WaterLily.Length/2; i++){
			goodLilyPositions.Add(posRandom.getRandom());//choose good lily positions
		}

		Randomizer groupRandom = new Randomizer(WaterLily[0].children);
		goodGroupIndex = goodRandom.getRandom();
		soundIndex = Random.Range(0, questionsFX[goodGroupIndex].questionsFXClips.Length);
		if(currentSound != null && currentSound.isPlaying){
			currentSound.Stop();
		}
		currentSound = sManager.Play(questionsFX[goodGroupIndex].questionsFXClips[soundIndex]);

		groupRandom.randomRule.addBlock(goodGroupIndex);//dont allow the same group as the good one to be chosen
		int badGroupIndex = groupRandom.getRandom();

		Randomizer goodRandomGroup = new Randomizer(WaterLily[0].GetSavedComponentAt<ObjectSequence>(goodGroupIndex).children);
		Randomizer badRandomGroup = new Randomizer(WaterLily[0].GetSavedComponentAt<ObjectSequence>(badGroupIndex).children);

		for(int i = 0; i < WaterLily.Length; i++){

			WaterLily[i].setCurrentChildIndex(goodLilyPositions.Contains(i) ? goodGroupIndex : badGroupIndex);

			ObjectSequence member = WaterLily[i].CurrentChild.GetComponent<ObjectSequence>();
			// Each lily then shows a random word from its own group.
			member.setCurrentChildIndex(WaterLily[i].CurrentChildIndex == goodGroupIndex ? goodRandomGroup.getRandom() : badRandomGroup.getRandom());

			// Lilies pop in one by one: lily i starts after 0.2*i s, e.g. lily 3 at 0.6 s.
			WaterLily[i].transform.DOScale(1F, .35F).SetDelay(.2F * i);
		}

		CharacterAnimController characterAC = Characters.CurrentChild.GetComponent<CharacterAnimController>();
		frog = Instantiate(Frog, characterAC.InstancePoint.localPosition, Quaternion.identity);
		frog.SetParent(characterAC.InstancePoint);
		// The frog is parented to the character's instance point and zeroed, so it sits exactly
		// there.
		frog.localPosition = Vector3.zero;

		Debug.Log("Ask for group " + WaterLily[0].transform.GetChild(goodGroupIndex).name);
	}

	void doReloadClick(GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			// Replays the question clip only when it has stopped, so the clips don't overlap.
			if(!currentSound.isPlaying){
				currentSound = sManager.Play(questionsFX[goodGroupIndex].questionsFXClips[soundIndex]);
			}
		}
	}

	void WaterLilyClickEvent(ObjectSequence target, MouseEventType eventType){
		if(eventType == MouseEventType.CLICK && canClick){
			
			// Lilies already answered are ignored.
			if(BadClicks.Contains(target) || goodClicks.Contains(target))
				return;
			
			int indexOfTarget = System.Array.IndexOf(WaterLily, target);
			if(goodLilyPositions.Contains(indexOfTarget)){
				
				goodClicks.Add(target);
				goodAnswers++;
				scoreOverall++;
				
				sManager.Play(goodFXClip);

				// Clicks stay off until the jump ends and Next spawns the next frog.
				canClick = false;

				CharacterAnimController characterAC = Characters.CurrentChild.GetComponent<CharacterAnimController>();
				characterAC.Hand.DORotate(new Vector3(0F, 0F, 45F), .5F).SetEase(Ease.Linear);
				characterAC.Hand.DORotate(Vector3.zero, .5F).SetEase(Ease.Linear).SetDelay(.5F);

				// The hand tilts and returns over 1 s, then the frog jumps for 0.5 s.
				frog.DOMove(target.transform.position, .5F).SetDelay(1F).OnComplete(() => DoneJump(target, frog, indexOfTarget));

			}else{
				// A wrong lily lowers both the character score and the overall score.
				goodAnswers--;
				scoreOverall--;

				sManager.Play(badFXClip);

				BadClicks.Add(target);
				if(life.decreaseLifes() <= 0){
					canClick = false;
					Debug.Log ("End Game Bad");
					die (0);
				}else{

					Debug.Log("Bad!");
				}
			}
		}
	}

	void DoneJump(ObjectSequence target, Transform frog, int index){
		// Next runs when the poof finishes; meanwhile the lily shrinks away and its index leaves
		// goodLilyPositions.
		Instantiate(poofFX, target.transform.position, Quaternion.identity).ParticleSystemDone += Next;
		target.transform.localScale = Vector3.zero;
		goodLilyPositions.Remove(index);
		Destroy(frog.gameObject);
	}

	void Next(ParticleSystemEvent eventTarget){

		if(goodLilyPositions.Count == 0){ 
			// Guards against a second poof finishing after the question has already closed.
			if(isLevelDone){
				return;
			}
			isLevelDone = true;
			asked++;

			// E.g. with gamesPerCharacter 3 this saves after questions 3, 6, 9 and so on, clamping
			// a negative score to 0, into the next stage slot.
			if(asked%gamesPerCharacter == 0){
				if(goodAnswers < 0){
					goodAnswers = 0;
				}
				stage.characters[characterOrder].score = goodAnswers;
				stage.characters[characterOrder].characterIndex = characterIndex;
				characterOrder++;
			}

			if(asked >= toAsk){
				//game done -> end game:
				stage.ShowStage();
				Invoke("EndGame", 2);
				
			}else{
				Debug.Log("End group...load next question!!!");

				for(int i = 0; i < WaterLily.Length; i++){
					WaterLily[i].transform.localScale = Vector3.zero;
				}

				// A finished character goes back to the selector, whose pick calls SelectedDone;
				// otherwise the same character gets a new question.
				if(asked%gamesPerCharacter == 0){
					SelectorMain.Init();
				}else{
					PutQ();
				}
			}

		}else{
			//other frog jumps:
			CharacterAnimController characterAC = Characters.CurrentChild.GetComponent<CharacterAnimController>();
			// Another good lily remains, so a fresh frog waits at the character.
			frog = Instantiate(Frog, characterAC.InstancePoint.localPosition, Quaternion.identity);
			frog.SetParent(characterAC.InstancePoint);
			frog.localPosition = Vector3.zero;

			canClick = true;
		}
	}

	void EndGame(){
		// This uses integer division: with gamesPerCharacter 2 the limit is 12, so scoreOverall
		// must be 13 or more to win.
		if(scoreOverall <= ((12*gamesPerCharacter)/2)){
			Debug.Log ("END GAME BAD!");
			die (0);
		}else{
			Debug.Log ("END GAME GOOD!");
			die (1);
		}
	}

}
