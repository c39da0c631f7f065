/*
 * Runs a quiz where the variants slide in, each showing a random answer, and the player clicks the
 * correct one. putQ picks an index, fills each variant's answer and feather, and slides them in;
 * when they arrive, it plays that index's answersFX clip and enables clicks. A correct click flies
 * that variant off while fading it, shows the answer frame and calls putQ again after 4.1 s. A
 * wrong click slides the variant out and costs a life once per variant. The game is won after
 * toAsk questions have been put.
 */
using UnityEngine;
using EduUtils.Interface;
using System;
using EduUtils.Events;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class ParrotFeatherGame : MainGameScript 
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip[] questionsFX;
    public AudioClip[] answersFX;
    [SerializeField]
    private GameObject soundButton;
    public SpriteRenderer finalAnswerCadru;
    public ObjectSequence finalAnswerWords;

    public ParrotAnswerQuestion[] variante;

    public ObjectSequence answer;

    public Transform flyToTarget;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] questionsFXClip;
    private SoundClip[] answersFXClip;
    /// <summary>
    /// Assigned in answerEnterComplete before canClick turns true, so the click paths that read it
    /// run only after it is set.
    /// </summary>
    private AudibleSound answerSound;

    private Randomizer qRandom;

    private bool canClick;
    private int badClickCount;
    /// <summary>
    /// Fixed y rows keyed by the first three variants. putQ looks up every entry of variante here,
    /// so each entry must be one of these three.
    /// </summary>
    private Dictionary<ParrotAnswerQuestion, float> qPositionY;

    public int toAsk = 5;
    private int asked;
    private int answerIndex;

    private List<ParrotAnswerQuestion> badClickAnswer = new List<ParrotAnswerQuestion>();

    /// <summary>
    /// White with zero alpha: fading to it hides sprites without changing their tint.
    /// </summary>
    private Color transparent = new Color (1f, 1f, 1f, 0f);

	// Use this for initialization
	void Start () 
    {
        SoundManager.reset ();
        this.sManager = SoundManager.getInstance ();
        this.goodFXClip = sManager.addSound (goodFX, "SFX");
        this.badFXClip = sManager.addSound (badFX, "SFX");
        this.questionsFXClip = sManager.addSounds (questionsFX, "VOICE").ToArray ();
        this.answersFXClip = sManager.addSounds (answersFX, "VOICE").ToArray ();
        foreach (ParrotAnswerQuestion q in variante)
        {
            q.gameObject.AddComponent<ParrotMouseEvent> ().MouseEvent += doVariantaClick;
        }
        this.qRandom = new Randomizer (answer.children, false);
        this.qPositionY = new Dictionary<ParrotAnswerQuestion, float> ();
        this.qPositionY [variante [0]] = 4.29f;
        this.qPositionY [variante [1]] = 2.735f;
        this.qPositionY [variante [2]] = 1.18f;
        this.soundButton.AddComponent<MouseEventSystem> ().MouseEvent += doSoundClick;
        this.putQ ();

	}

    void doSoundClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && this.canClick) 
        {
            // Ignores the button while the clip is still playing, so copies of the clip don't
            // overlap.
            if (this.answerSound.isPlaying) 
            {
                return;
            }
            this.answerSound = this.answersFXClip [this.answerIndex].Play ();
        }
    }

    void doVariantaClick(ParrotAnswerQuestion target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && this.canClick) 
        {

            // A variant is correct when its answer sequence at the question's index shows child 0.
            if (target.answers [target.answerSequence.CurrentChildIndex].CurrentChildIndex == 0) 
            {
                this.sManager.Play (this.goodFXClip);
                Debug.Log ("good click");
                this.canClick = false;
                resetGameGood (target);

            } 
            else
            {
                if (this.badClickAnswer.Contains (target)) 
                {
                    return;
                }
                this.badClickAnswer.Add (target);
                this.sManager.Play (this.badFXClip);
                Debug.Log ("bad click!");
                // -17.29 is the x where putQ parks variants before sliding them in.
                target.transform.DOMoveX (-17.29f, 1f).SetEase (Ease.Linear);
                if (this.lifeHUD.decreaseLifes () <= 0) 
                {
                    this.canClick = false;
                    Debug.Log ("End Game Bad");
                    this.die (0);
                }
            }
        }
    }

    void resetGameGood(ParrotAnswerQuestion goodQuestion)
    {
        foreach (ParrotAnswerQuestion q in variante) 
        {
            if (q != goodQuestion) 
            {
                // Wrong variants leave after 3 s, while the chosen one flies to flyToTarget and
                // fades over 1.2 s.
                q.transform.DOMoveX (-17.29f, 1f).SetEase (Ease.Linear).SetDelay (3f);
            } 
            else 
            {
                q.transform.DOMove (flyToTarget.position, 1f).SetEase (Ease.Linear);
                SpriteRenderer[] sps = q.GetComponentsInChildren<SpriteRenderer> (true);
                foreach (SpriteRenderer sp in sps) 
                {
                    sp.DOColor (transparent, 1.2f);
                }
            }
        }
        if (this.answerSound.isPlaying) 
        {    answerSound.Stop (); }
        this.sManager.Play (this.questionsFXClip [answerIndex]);
        SpriteRenderer[] frameSprites = this.finalAnswerCadru.GetComponentsInChildren<SpriteRenderer> (true);
        foreach (SpriteRenderer sp in frameSprites)
        {
            sp.DOColor (Color.white, 1.2f);
        }

        // The frame's words show the same answer index the chosen variant displays.
        finalAnswerWords.CurrentChildIndex = goodQuestion.answerSequence.CurrentChildIndex;


        Invoke ("putQ", 4.1f);
    }

    void putQ()
    {
        // asked counts questions already put, so with toAsk 5 the sixth call ends the game with
        // die(1).
        if (asked >= toAsk) 
        {
            Debug.Log ("end game good!");
            this.die (1);
            return;
        }
        this.badClickAnswer.Clear();
        // GetComponentsInChildren includes the frame's own renderer, so that renderer is cleared
        // here and set back to white on the next line, which leaves only the child sprites hidden.
        SpriteRenderer[] sps = this.finalAnswerCadru.GetComponentsInChildren<SpriteRenderer> (true);
        foreach (SpriteRenderer sp in sps) 
        {
            sp.color = this.transparent;
        }
        this.finalAnswerCadru.GetComponent<SpriteRenderer> ().color = Color.white;
        this.answerIndex = this.qRandom.getRandom (false);
        this.answer.setCurrentChildIndex (this.answerIndex);
        // Both randomizers are built on the child list of variante[0].answers[0] and serve every
        // variant, for answers and feathers alike.
        Randomizer anRandomizer = new Randomizer (this.variante [0].answers [0].children, false);
        Randomizer peRandomizer = new Randomizer (this.variante [0].answers [0].children, false);
        Tweener t = null;
        foreach (ParrotAnswerQuestion q in this.variante)
        {
            q.transform.position = new Vector3 (-17.29f, this.qPositionY [q], 0);
            q.answerSequence.CurrentChildIndex = this.answer.CurrentChildIndex;

            q.answers [this.answer.CurrentChildIndex].setCurrentChildIndex (anRandomizer.getRandom (false));
            q.feather.setCurrentChildIndex (peRandomizer.getRandom (false));

            Debug.Log (q.answers [this.answer.CurrentChildIndex].CurrentChildIndex);
            t = q.transform.DOMoveX (-1.94f, 1f).SetEase (Ease.Linear);
            SpriteRenderer[] parrotSprites = q.GetComponentsInChildren<SpriteRenderer> (true);
            foreach (SpriteRenderer sp in parrotSprites) 
            {
                sp.color = Color.white;
            }
        }
        // Every variant slides for 1 s with no delay, so hooking only the last tween's completion
        // fires once when all of them arrive.
        t.OnComplete(this.answerEnterComplete);
        this.asked++;
    }

    void answerEnterComplete()
    {
        this.answerSound = this.answersFXClip [this.answerIndex].Play ();
        canClick = true;
    }
}
