using UnityEngine;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Sound;

/// <summary>
/// Racing game: stones spawn along the car's DOTween path ahead of it; click them before the car
/// hits them.
/// </summary>
public class TarzanRaceGame : MainGameScript{

	public LifeHUD life;

	//FX use
	public AudioClip GoodFX;
	public AudioClip BadFX;

	//Spawn Stones
	public ObjectSequence StonesSequence;
	private ObjectSequence Stone;

	public ParticleSystemCleaner PoofFX;
	//this game object is what makes the stone collide the player
	//and this game object moves 
	public DOTweenPath Car;
	//Time between 2 stones spawn
	public float stoneSpawnDelayMaxTime;//time in seconds
	public float stoneSpawnDelayMinTime;//time in seconds
	[ReadOnly]
	public float delay;//this is the current time calculated with randomisation between MinTime and MaxTime

	//This controls the stones buffer space so stone for player to click has space to move and is not colidering
	//with other stones
	public float bufferIndexMax;
	public float bufferIndexMin;
	public float maxStoneNumber;//control the number o stones we can have spawn
	[ReadOnly]
	public int spawned = 0;

	private Tween path;//we need control for the path movement
	[ReadOnly]
	public int loops = 0;//counter for checking if the player has clicked "x" number of stone alredy

	private SoundManager sManager;
	private SoundClip GoodFXClip;
	private SoundClip BadFXClip;

	public bool canClick = true;

	private List<float> usedPrecentage = new List<float>();

	void Start () {
		
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		GoodFXClip = sManager.addSound(GoodFX, "SFX");
		BadFXClip = sManager.addSound(BadFX, "SFX");
		
		Car.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += StoneTriggerEntered;

		path = Car.GetTween();//get path

		delay = Random.Range(stoneSpawnDelayMinTime, stoneSpawnDelayMaxTime);//get delay
		Invoke("GetPathPoint", delay);//get new path point

		path.OnStepComplete(GetLoopNumber);//get number of path loops so we know if the game is over
	}

	void GetPathPoint(){
		delay = Random.Range(stoneSpawnDelayMinTime, stoneSpawnDelayMaxTime);//generate new wait

		// Progress within the current lap, 0 to 1: overall elapsed × loop count minus finished
		// loops.
		float procent = path.ElapsedPercentage() * path.Loops () - loops;//calculate procent from path time

		//check if wasnt done for alredy for soon
		if(procent < .95F){
			float rand = Random.Range(bufferIndexMin, bufferIndexMax);//calculate how forward the wait needs to pass

			bool isFree = true;
			foreach(float num in usedPrecentage){
				// Rejects a spot within ±0.025 of a stone already placed this lap, so stones don't
				// overlap.
				if(((procent + rand) <= (num + .025F)) && ((procent + rand) >= (num - .025F)) && isFree){
					isFree = false;
				}
			}
			if(isFree){
				procent += rand;//randomize wait time, so it wont always happen the same way
				usedPrecentage.Add(procent);
				// Wrap past the end of the lap; for example, 0.9 + 0.2 = 1.1 becomes 0.1 on the
				// next lap.
				if(procent >= 1F)
				{
					procent -= 1;
				}
				Debug.Log(procent);
				Vector3 point = path.PathGetPoint(procent);//use ElapsedPercentage to cauculate the new point
				// At most maxStoneNumber stones on screen at once; clicks and hits free a slot.
				if(spawned <= maxStoneNumber - 1)//dont allow the game to expand in syze to much
				{
					StoneSpawner(point);//spawn new stone
					++spawned;
				}
			}
		}

		// Re-schedules itself; the loop runs until CancelInvoke at game end.
		Invoke("GetPathPoint", delay);//get a new path point for new stone
	}

	void GetLoopNumber(){
		loops++;
		Debug.Log(loops);
		// Surviving four laps wins.
		if(loops >= 4){
			CancelInvoke("GetPathPoint");
			// Kills every tween, including the car's path, so it stops moving.
			DOTween.KillAll();
			canClick = false;
			Debug.Log ("End Game Good");
			die(1);
		}else{
			usedPrecentage.Clear();
		}
	}

	//spawns a stone at the given point. Quaternion.identity = no rotation
	public void StoneSpawner(Vector3 point){
		Stone = Instantiate(StonesSequence, point, Quaternion.identity);
		//Instanted object can read if clicked on
		Stone.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += StoneClick;//use event
	}

	//clicked
	void StoneClick(ObjectSequence target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			Destroy(target.gameObject);//remove the stone
			sManager.Play(GoodFXClip);
			spawned--;
			Instantiate(PoofFX, target.transform.position, Quaternion.identity);
		}
	}

	//trigger
	void StoneTriggerEntered (ColliderEventSystem eventTarget, Collider2D other){
		// Any trigger on the car is taken as a stone, and counts as a hit.
		Destroy(other.gameObject);//remove the stone
		sManager.Play(BadFXClip);
		spawned--;
		Instantiate(PoofFX, other.transform.position, Quaternion.identity);
		if(life.decreaseLifes() <= 0){
			EndGameBad();
		}
	}

	public void EndGameBad(){
		CancelInvoke("GetPathPoint");
		DOTween.KillAll();
		canClick = false;
		Debug.Log ("END GAME BAD!");
		die (0);
	}
	
	
}
