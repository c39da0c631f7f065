/*
 * Runs a dialogue round: MaiaSentence shows a line and the player picks one of the TarzanSentences
 * bubbles. PutQ sets every reply to MaiaSentence's current line and a random inner variant, then
 * animates the bubbles in. A reply whose inner child is 2 costs a life once per bubble. Any other
 * reply hides the rest, and NextQ slides everything home before calling PutQ again. targetIndex
 * carries the chosen reply into the next PutQ, which advances MaiaSentence from it, and after two
 * good answers the game ends with die(1).
 */
using UnityEngine;
using System.Collections;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.GameUtil;
using System;
using System.Collections.Generic;
using EduUtils.Sound;

public class DialogGame : MainGameScript 
{
    [SerializeField]
    private LifeHUD life;
    public ObjectSequence MaiaSentence;
    public ObjectSequence[] TarzanSentences;

    [SerializeField]
    private AudioClip goodFX;
    [SerializeField]
    private AudioClip badFX;


    public bool canClick;

    private int targetIndex;
    private int asked;

    /// <summary>
    /// Start positions of each reply bubble's parent, in TarzanSentences order; NextQ sends bubbles
    /// back here.
    /// </summary>
    private Vector3[] BulaInitPosition;
    private Vector3 maiaBulaInitPosition;
    public float[] pos = new float[3];

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    /// <summary>
    /// Replies already clicked wrong on this question, so repeat clicks cost no extra life; cleared
    /// on a good answer.
    /// </summary>
    private List<ObjectSequence> badClick = new List<ObjectSequence>();

	// Use this for initialization
	void Start () 
    {
        SoundManager.reset ();
        this.sManager = SoundManager.getInstance ();
        this.goodFXClip = sManager.addSound (goodFX, "SFX");
        this.badFXClip = sManager.addSound (badFX, "SFX");
        this.maiaBulaInitPosition = MaiaSentence.transform.parent.transform.position;
        this.BulaInitPosition = new Vector3[this.TarzanSentences.Length];
        for (int i = 0; i < TarzanSentences.Length; i++) 
        {
            BulaInitPosition [i] = this.TarzanSentences [i].transform.parent.transform.position;
        }

        foreach (ObjectSequence os in TarzanSentences)
        {
            os.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += SentenceClickEvent;
        }
        PutQ ();
    }

    void PutQ()
    {
        if (asked >= 2) 
        {
            Debug.Log ("END GAME GOOD!");
            this.canClick = false;
            die (1);
            return;
        }
        if (asked > 0) 
        {
            ObjectSequence targetOS = TarzanSentences[targetIndex].GetCurrentSavedComponent<ObjectSequence>();
            // MaiaSentence's next line is the chosen reply's inner child index plus one, e.g.
            // inner child 1 moves MaiaSentence to child 2.
            this.MaiaSentence.setCurrentChildIndex (targetOS.CurrentChildIndex + 1);
        }
        //Embaralhando as q
        Randomizer ran = new Randomizer(TarzanSentences,false);

        for (int i = 0; i < TarzanSentences.Length; i++) 
        {
            
                // Each reply shows the group matching MaiaSentence's line, and a random inner
                // variant within that group decides right or wrong.
                this.TarzanSentences [i].setCurrentChildIndex (this.MaiaSentence.CurrentChildIndex);
                ObjectSequence sequence = this.TarzanSentences [i].GetCurrentSavedComponent<ObjectSequence> ();
                sequence.setCurrentChildIndex (ran.getRandom(false));
    
        }
        this.MaiaSentence.transform.parent.DOMoveY (3.24f, 1f).SetEase (Ease.InOutBack).OnComplete (()=>
            {
                StartCoroutine (TarzanBulaAnim ());
            });
    }

    IEnumerator TarzanBulaAnim()
    {
        
        for (int i = 0; i < TarzanSentences.Length; i++) 
        {
            TarzanSentences[i].transform.parent.localScale = Vector3.one;
            // Reply i starts after i seconds, so with three replies the last one lands at 3 s,
            // just when the wait below enables clicks. pos needs an entry for each reply.
            this.TarzanSentences [i].transform.parent.transform.DOMoveY (pos[i], 1f).SetDelay(i).SetEase (Ease.InOutBack);
        }

        yield return new WaitForSeconds (3f);
        canClick = true; 
    }
        

    void SentenceClickEvent (ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick) 
        {
            targetIndex = System.Array.IndexOf (this.TarzanSentences, target);
            ObjectSequence targetOS = TarzanSentences [targetIndex].GetCurrentSavedComponent<ObjectSequence> ();
            // Inner child 2 marks a wrong reply; every other index counts as correct.
            if (targetOS.CurrentChildIndex == 2) 
            {
                Debug.Log ("Bad");

                if (this.badClick.Contains (target)) 
                {
                    return;
                }

                this.badClick.Add (target);

                this.sManager.Play (this.badFXClip);
                if (this.life.decreaseLifes () <= 0) 
                {
                    Debug.Log ("End Game Bad");
                    die (0);
                    canClick = false;
                }
            } 
            else 
            {
                this.badClick.Clear ();
                asked++;
                canClick = false;
                this.sManager.Play (this.goodFXClip);

                for (int i = 0; i < TarzanSentences.Length; i++) 
                {
                    if (i == targetIndex) 
                    {
                        continue;
                    }
                    // Scaled to zero to hide the other replies; TarzanBulaAnim restores scale one
                    // on the next question.
                    TarzanSentences[i].transform.parent.localScale = Vector3.zero;
                }

                Invoke ("NextQ", 1.5f);
            }
        }
    }
    void NextQ()
    {
        for (int i = 0; i < TarzanSentences.Length; i++) 
        {
            this.TarzanSentences [i].transform.parent.transform.DOMove (this.BulaInitPosition[i], 1f).SetEase(Ease.OutBack);
        }
        // MaiaSentence's bubble returns after the replies' one-second move, and then PutQ starts
        // the next question.
        this.MaiaSentence.transform.parent.transform.DOMove (this.maiaBulaInitPosition, 1f).SetDelay (1f).SetEase (Ease.InOutBack).OnComplete (PutQ);
    }
}
