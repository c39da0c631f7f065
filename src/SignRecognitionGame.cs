/*
 * Plays a random song and has the player click the sign whose label matches it. Start labels each
 * clip by its original index, then shuffles the clips so the labels travel with them. PutQ draws
 * an unused song index, plays that song and re-enables every sign. A click made after the song
 * ends either scores and moves on, or disables that sign and costs a life. ResetHead then restores
 * the head and reopens clicks after 2 s.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using EduUtils.Events;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;

public class SignRecognitionGame : MainGameScript 
{
    public LifeHUD lifeHud;

    public AudioClip[] Songs;
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public GameObject RelistenButton;
    public GameObject[] Signs;

    public bool canClick;

    private Randomizer qRandom;
    private int qIndex;

    [ReadOnly]
    public int Asked;

    public int ToAsk;

    private SoundManager sManager;
    private SoundClip[] SongsFX;
    private SoundClip GoodFXClip;
    private SoundClip BadFXClip;

    private ObjectSequence headSequence;

    private List<Q> UsedSongs = new List<Q>();

    void Start()
    {
        SoundManager.reset ();
        this.sManager = SoundManager.getInstance ();
        this.SongsFX = new SoundClip[this.Songs.Length];
        for (int i = 0; i < this.Songs.Length; i++)
        {
            
            this.SongsFX [i] = this.sManager.addSound (this.Songs [i], "SFX");
        }

        this.GoodFXClip = this.sManager.addSound (this.GoodFX, "SFX");
        this.BadFXClip = this.sManager.addSound (this.BadFX, "SFX");
        qRandom = new Randomizer (0,this.Songs.Length - 1, true);

        foreach (GameObject sign in this.Signs)
        {
            sign.GetOrAddComponent<MouseEventSystem> ().MouseEvent += DoSignClick;
        }
        this.RelistenButton.GetOrAddComponent<MouseEventSystem> ().MouseEvent += DoPlay;

        for (int i = 0; i < this.SongsFX.Length; i++)
        {
            // Labels by position before the shuffle: indices 0–14 get one label, 15–31 a second
            // and 32 and up a third.
            if (i <= 14)
            {
                SongsFX [i].Clip.name = "?";
            } 
            else if (i > 14 && i < 32) 
            {
                SongsFX [i].Clip.name = "!";
            } 
            else
            {
                SongsFX [i].Clip.name = ".";
            }

        }

        // Shuffling after labelling keeps each label on its own clip while changing which clip
        // each qIndex reaches.
        this.Reshuffle (this.SongsFX);
        PutQ ();
    }

    void DoPlay(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK && canClick)
        {
            if (this.sManager.IsPlaying (this.SongsFX [this.qIndex])) 
            {
                return;
            }
            this.sManager.Play (this.SongsFX [this.qIndex]);
        }
    }

    void PutQ()
    {
        // Q compares by its field, so List.Contains finds an earlier Q with the same SongIndex,
        // and the loop then draws again.
        Q InstanceQ; 
        do 
        {
            qIndex = qRandom.getRandom(false);
            InstanceQ = new Q { SongIndex = qIndex };  
        } 
        while(UsedSongs.Contains(InstanceQ));

        UsedSongs.Add (InstanceQ);
        this.sManager.Play (this.SongsFX [this.qIndex]);
        foreach (GameObject sign in this.Signs)
        {
            // Reopens signs that were disabled by wrong clicks on the previous question.
            sign.GetComponent<BoxCollider2D> ().enabled = true;
        }
    }

    void DoSignClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && this.canClick)
        {
            int targetIndex = System.Array.IndexOf (Signs, target);
            // Answers count only after the song ends; clicks during playback are ignored.
            if (this.sManager.IsPlaying (this.SongsFX [this.qIndex])) 
            {
                return;
            }
            string targetSign = this.Signs [targetIndex].GetComponent<SignIndex> ().sign;
            string songName = this.SongsFX [this.qIndex].Clip.name;
            this.headSequence = target.transform.GetChild(0).GetComponent<ObjectSequence> ();
            // Blocks clicks until ResetHead runs, so headSequence still points at this sign's head
            // when the coroutine resets it.
            this.canClick = false;
            if (targetSign.Equals (songName)) 
            {
                Debug.Log ("Good!");
                Asked++;
                this.sManager.Play (this.GoodFXClip);
                this.headSequence.setCurrentChildIndex (1);
                if (Asked >= ToAsk) 
                {
                    Invoke ("DoEndGame", 1f);
                } 
                else
                {
                    StartCoroutine (ResetHead ());
                    // PutQ and ResetHead both fire after 2 s, so the new song and the reopened
                    // clicks arrive together.
                    Invoke ("PutQ", 2f);
                }
            } 
            else 
            {
                // Disabling this sign's collider stops a second click on the same wrong sign from
                // costing another life.
                target.GetComponent<BoxCollider2D> ().enabled = false;
                this.sManager.Play (this.BadFXClip);
                this.headSequence.setCurrentChildIndex (2);
                StartCoroutine (ResetHead ());
                Debug.Log ("Bad!");
                if (lifeHud.decreaseLifes()  <= 0) 
                {
                    Debug.Log ("END GAME BAD!");
                    die (0);

                }
            }
        }

    }

    IEnumerator ResetHead()
    {
        yield return new WaitForSeconds (2f);
        this.headSequence.setCurrentChildIndex (0);
        this.canClick = true;
    }

    void DoEndGame()
    {
        Debug.Log ("END GAME GOOD!");
        die (1);
    }

    /// <summary>
    /// Fisher–Yates shuffle: Random.Range with int bounds excludes the maximum, so slot i swaps
    /// with a random slot from i to the end. For example, with 3 clips, i 0 picks slot 0, 1 or 2.
    /// </summary>
    void Reshuffle(SoundClip[] clips) 
    {
        for (int i = 0; i < clips.Length ; i++ ) 
        {
            
            SoundClip tmp = clips[i];
            int r = UnityEngine.Random.Range(i, clips.Length);
            clips[i] = clips[r];
            clips[r] = tmp;
        }
    }

    public struct Q
    {
        public int SongIndex;
    }
}
