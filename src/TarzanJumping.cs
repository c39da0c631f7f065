/*
 * Holds the state shared with TarzanJumpController: registers the boom, jump and good sounds,
 * allows input at start, and ends the game with die(1) or die(0), setting isEnd first so the
 * controller ignores later events.
 */
using UnityEngine;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class TarzanJumping : EduUtils.Interface.MainGameScript
{
	public AudioClip boomFX;
	public AudioClip jumpFX;
	public AudioClip goodFX;
	public bool canClick;
	[HideInInspector]
	public bool isEnd;
	[HideInInspector]
	public SoundManager sManager;
	[HideInInspector]
	public SoundClip boomFXClip;
	[HideInInspector]
	public SoundClip jumpFXClip;
	[HideInInspector]
	public SoundClip goodFXClip;

	// Use this for initialization
	void Start ()
	{
		SoundManager.reset();
		
		sManager = SoundManager.getInstance();

		boomFXClip = sManager.addSound(boomFX, "SFX");
		jumpFXClip = sManager.addSound(jumpFX, "SFX");
		goodFXClip = sManager.addSound(goodFX, "SFX");

		putQ();
	}
	
	private void putQ()
	{
		canClick = true;
	}

	public void EndGameGood()
	{
		isEnd = true;

		Debug.Log("END GAME GOOD");

		die(1);
	}

	public void EndGameBad()
	{
		isEnd = true;

		Debug.Log("END GAME BAD");

		die(0);
	}
}
