using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;


/// <summary>
/// Each question is a voice clip. Clips with index below 8 are true statements and the rest are
/// false.
/// </summary>
public class TarzanNameGame : MainGameScript {

	/// <summary>
	/// the image of tarzan face displaying the answer icon
	/// </summary>
	public ObjectSequence face;

	
	/// <summary>
	/// all the questions as audioclips
	/// </summary>
	public AudioClip[] questionSounds;
	
	/// <summary>
	/// the good answer FX
	/// </summary>
	public AudioClip goodFX;
	
	/// <summary>
	/// the bad answer FX
	/// </summary>
	public AudioClip badFX;
	
	/// <summary>
	/// the play button
	/// </summary>
	public GameObject replayBtn;
	
	/// <summary>
	/// true voice button
	/// </summary>
	public GameObject trueButton;
	
	/// <summary>
	/// false voice button
	/// </summary>
	public GameObject falseButton;
	public LifeHUD lifeHUD; 
	
	/// <summary>
	/// regular sounds from audioclips
	/// </summary>
	List<SoundClip> allSounds;

	/// <summary>
	/// enables random to be pulled in and out
	/// </summary>
	Randomizer qRandom;
	
	/// <summary>
	/// the sound manager for our sounds
	/// </summary>
	SoundManager sManager;

	/// <summary>
	/// Set good sond clip
	/// </summary>
	SoundClip goodFXClip;
	
	/// <summary>
	/// set bad sond clip
	/// </summary>
	SoundClip badFXClip;
	
	int currentSoundIndex=0;
	
	/// <summary>
	/// Will replay the sound on click evet whent that's true
	/// </summary>
	bool canClickReplay=false;
	
	AudibleSound currentlyPlayingSound;
	
	/// <summary>
	/// indicates wether we are able to click any button at a point in time
	/// </summary>
	bool canClick=false;

	/// <summary>
	/// how many questions is currently asked
	/// </summary>
	int asked=0;

	/// <summary>
	/// How mnay question does the user need to answer correctly to win
	/// </summary>
	public int toAsk=7;

	// Use this for initialization
	void Start () {
		sManager=SoundManager.getInstance();
		goodFXClip=sManager.addSound(goodFX,"SFX");
		badFXClip=sManager.addSound(badFX,"SFX");
		

		// The order of questionSounds decides the answer: the first eight clips must be the true
		// statements.
		allSounds=sManager.addSounds(questionSounds,sManager.getLayerByName("VOICE"));//store all our sounds as sclips
		
		qRandom=new Randomizer(allSounds,false);//randomize the sound clips
		
		//for the replay button clike 
		this.replayBtn.AddComponent<MouseEventSystem>().MouseEvent+=new GenericMouseEvent<GameObject>.MouseDelegate(doReplayClick);

		//for both True and False buttons
		this.trueButton.AddComponent<MouseEventSystem>().MouseEvent+=new GenericMouseEvent<GameObject>.MouseDelegate(answerButtonClick);
		this.falseButton.AddComponent<MouseEventSystem>().MouseEvent+=new GenericMouseEvent<GameObject>.MouseDelegate(answerButtonClick);
		putQ();//process the first question
	}
	
	/// <summary>
	/// Answers buttons clicked, wether it's the True button or the False button
	/// </summary>
	/// <param name="target">event target</param>
	/// <param name="type">Type of mouse event</param>
	private void answerButtonClick(GameObject target, MouseEventType type)
	{
		if(type==MouseEventType.CLICK)
		{//this is what we need for good click
			if(this.canClick==false)
				return;//click not allowed
			
			bool clickedTrue=target==this.trueButton;
			this.canClick=false;
			// The answer is right when clicking True matches index < 8, such as index 3 with True
			// or index 10 with False.
			if(currentSoundIndex < 8 == clickedTrue)
			{
				this.sManager.Play(goodFXClip);
				Debug.Log("good click");
				this.StartCoroutine(showFace(1));//play good face
			}
			else
			{
				this.sManager.Play(badFXClip);
				Debug.Log("bad click");
				this.canClick=false;
				// A wrong answer costs a life. At zero the game ends without a face or a next
				// question.
				if(this.lifeHUD.decreaseLifes()<=0)
				{ 
					Debug.Log("End game Bad"); 
					die(0);
					return;
				} 
				this.StartCoroutine(showFace(2));//play bad face
			}
		}
	}
	
	/// <summary>
	/// Shows the face that indicates if the answer was correct or incorrect
	/// </summary>
	/// <returns>The face.</returns>
	/// <param name="faceIndex">Face index.</param>
	private IEnumerator showFace(int faceIndex)
	{ 
		// Stops the voice so it does not overlap the next question.
		if(currentlyPlayingSound!=null)
			currentlyPlayingSound.Stop();
		face.setCurrentChildIndex(faceIndex);
		yield return new WaitForSeconds(0.7f);
		// asked counts questions played, so the game ends after toAsk questions whatever the
		// answers, if lives remain.
		if(asked<toAsk)
		{
			putQ();
			face.setCurrentChildIndex(0);//set face back to normal
		}
		else
		{
			Debug.Log("end game good!");
			die(1);
		}
	}
	
	private void doReplayClick(GameObject target, MouseEventType type)
	{
		if(type==MouseEventType.CLICK)
		{
			// Replay needs the first play to have finished and answers to be open. It closes
			// answers until the clip ends again.
			if(this.canClickReplay==true && this.canClick==true)
			{
				this.canClick=false;
				playCurrentSound();
			}
		}
	}
	/// <summary>
	/// Pick the next random sound and play it
	/// </summary>
	private void putQ()
	{
		currentSoundIndex=qRandom.getRandom(false);//get the random sound
		
		Debug.Log("asking for: "+currentSoundIndex+" witch is: "+((currentSoundIndex < 8)?"correct":"wrong"));
		playCurrentSound();
		//play it
		asked++;
	}
	/// <summary>
	/// Plays the current sound defined by currentSoundIndex
	/// </summary>
	private void playCurrentSound()
	{
		this.canClick=false;
		if(currentlyPlayingSound!=null)
			currentlyPlayingSound.Stop();
		// Each play gives a new AudibleSound, and answers reopen only when this one completes.
		currentlyPlayingSound=allSounds[currentSoundIndex].Play();
		
		
		this.currentlyPlayingSound.SoundComplete+=new AudibleSound.AudibleSoundDelegate(playDone);
	}
	
	private void playDone(AudibleSound sound)
	{
		// Replay and answers both open only after a full play of the clip.
		this.canClickReplay=true;
		this.canClick=true;
	} 
}
