/*
 * Runs a picture quiz: each round shows a sentence and a row of animal slots, where one randomly
 * chosen slot shows the animal matching the sentence and the rest show other, distinct animals.
 * Start registers the sounds, builds the randomizers and hooks every slot's click to
 * DoAnimalClick, then StartGame calls PutQ, which fills the board and starts the AnimalDisplay
 * coroutine. AnimalDisplay sets canClick once the board has slid in. DoCheck then animates the
 * character and either costs a life and re-enables clicks, or clears the board and loops back to
 * StartGame until Asked reaches ToAsk. The fields canClick, isCorrect, delay and rocoWaitDelay
 * carry state between these callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Linq;

public class AnimalsRecognitionGame : MainGameScript
{
    /// <summary>
    /// Sentence indices already asked in this session, so PutQ never repeats a sentence.
    /// </summary>
    List<Index> UsedSentence = new List<Index>();

    /// <summary>
    /// Wraps a sentence index; List.Contains compares it with the struct's default field-by-field
    /// equality.
    /// </summary>
    public struct Index
    {
        public int s_Index;
    }

    public AudioClip[] AnimalsFX;
    public AudioClip ClickFX;
    public AudioClip[] badsFX, goodsFX;

    public LifeHUD lifeHud;
    public GameObject Roco;
    public Transform Cadru;
    public ObjectSequence SentenceSequence;

    int sentenceIndex, animalIndex;
    
    public ObjectSequence[] AnimalsSequence;

    Randomizer GoodAnimalPosRnd;
    Randomizer AnimalRandom;
    Randomizer SentenceRandom;

    int goodPosIndex;
    int badAnimalIndex;

    bool isCorrect;
    float delay;

    ObjectSequence rocoHeadSequence;

    public bool canClick;
    [ReadOnly] public int Asked;
    public int ToAsk;
    float rocoWaitDelay;

    SoundManager sManager;
    SoundClip ClickFXClip;
    SoundClip[] badFXClips, goodFXClips;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        ClickFXClip = sManager.addSound(ClickFX, soundType.SFX);
        goodFXClips = sManager.addSounds(goodsFX, soundType.VOICE).ToArray();
        badFXClips = sManager.addSounds(badsFX, soundType.VOICE).ToArray();

        // Picks which slot holds the correct answer.
        GoodAnimalPosRnd = new Randomizer(0, AnimalsSequence.Length - 1);
        AnimalRandom = new Randomizer(0, 10);
        SentenceRandom = new Randomizer(0, 10);

        rocoHeadSequence = Roco.transform.GetChild(0).GetComponent<ObjectSequence>();

        foreach (ObjectSequence OneOfTheAnimals in AnimalsSequence)
        {
            OneOfTheAnimals.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += DoAnimalClick;
        }

        StartGame();
    }

    void StartGame() //Next question
    {
        // Only before the first question does the character slide down to -6 before the board
        // appears; later rounds go straight to PutQ.
        if(Asked == 0)
        {
            rocoWaitDelay = 0.5f;
            Roco.transform.DOMoveY(-6, 1).SetDelay(rocoWaitDelay).SetEase(Ease.Linear).OnComplete(PutQ);
        }
        else
        {
            PutQ();
        }
    }

    void PutQ()
    {
        List<int> BadPositons = new List<int>();

        Index CurrentIndex;

        // Draws until it gets a sentence not yet in UsedSentence.
        do
        { //Get Different sentence
            sentenceIndex = SentenceRandom.getRandom();
            CurrentIndex.s_Index = sentenceIndex;
        }
        while (UsedSentence.Contains(CurrentIndex));

        {
            UsedSentence.Add(CurrentIndex);

            // The sentence index doubles as the correct animal's child index, so the good slot
            // shows the animal that matches the sentence.
            SentenceSequence.setCurrentChildIndex(sentenceIndex);

            //Get the good answer position on board
            goodPosIndex = GoodAnimalPosRnd.getRandom();

            AnimalsSequence[goodPosIndex].setCurrentChildIndex(sentenceIndex);

            // Colliders are switched back on here because a wrong click disables the clicked
            // slot's collider.
            for (int i = 0; i < AnimalsSequence.Length; i++) //Activate colliders to correct the animal position
            {
                AnimalsSequence[i].GetComponent<BoxCollider2D>().enabled = true;

                if (i != goodPosIndex)
                {
                    // Keeps drawing until the animal is neither the correct one nor one already
                    // given to another slot, so every slot shows a different animal.
                    do
                    {
                        // Random index again and again if conditions are not true
                        badAnimalIndex = AnimalRandom.getRandom();
                        //Condition are : Not the same as good answer, Not the same bad position already used
                    }
                    while (badAnimalIndex == sentenceIndex || BadPositons.Contains(badAnimalIndex));

                    // Holds animal indices already used as wrong answers, not slot positions.
                    BadPositons.Add(badAnimalIndex);

                    AnimalsSequence[i].setCurrentChildIndex(badAnimalIndex);
                }
            }

            isCorrect = false;
            Debug.Log("Good animal position : " + goodPosIndex);

            StartCoroutine(AnimalDisplay());
        }
    }

    IEnumerator AnimalDisplay()
    {
        // Slots slide in one after another 0.3 s apart; clicks stay blocked until the last one has
        // had time to land.
        yield return new WaitForSeconds(0.2f);

        Cadru.DOMoveY(4.36f, 0.5f).SetEase(Ease.OutBack);

        for (int i = 0; i < AnimalsSequence.Length; i++)
        {
            AnimalsSequence[i].transform.DOMoveY(-5.4f, 0.4f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.2f);

        canClick = true;
    }

    void DoAnimalClick(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            // Turns the clicked sequence back into its slot number so it can be compared with
            // goodPosIndex.
            int clickedPosition = System.Array.IndexOf(AnimalsSequence, target);
            // Cleared before any feedback, so extra clicks are ignored while DoCheck's animations
            // run.
            canClick = false;

            sManager.Play(ClickFXClip);

            if (clickedPosition == goodPosIndex)
            {
                Debug.Log("Good!");
                Asked++;
                // Head child 0 is shown for a right answer and child 1 for a wrong one.
                rocoHeadSequence.setCurrentChildIndex(0);
                isCorrect = true;
                // How long the character takes to rise in DoCheck: 0.8 s after a right answer, 0.5
                // s after a wrong one.
                delay = 0.8f;

                DoCheck();
            }
            else
            {
                rocoHeadSequence.setCurrentChildIndex(1);
                delay = 0.5f;
                Debug.Log("Bad!");
                // Disabling this slot's collider stops the same wrong animal from being clicked
                // again this round.
                target.GetComponent<BoxCollider2D>().enabled = false;

                DoCheck();
            }
        }
    }

    void DoCheck()
    {
        Roco.transform.DOMoveY(-0.5f, delay).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            if (!isCorrect)
            {
                // When decreaseLifes returns 0 or less, the game ends as lost and the round is not
                // resumed.
                if (lifeHud.decreaseLifes() <= 0)
                {
                    Debug.Log("END GAME BAD!");

                    die(false);

                    return;
                }

                // Random.Range with int arguments excludes the upper bound, so this is always a
                // valid clip index.
                int selected = Random.Range(0, badFXClips.Length);

                // The character waits for the voice clip to finish, then drops back; only after
                // that tween are clicks allowed again.
                rocoWaitDelay = badFXClips[selected].Clip.length;
                sManager.Play(badFXClips[selected]);

                Roco.transform.DOMoveY(-6, 0.5f).SetDelay(rocoWaitDelay).OnComplete(delegate ()
                {
                    canClick = true;
                });

                
            }
            else
            {
                for (int i = 0; i < AnimalsSequence.Length; i++)
                {
                    if (i != goodPosIndex)
                    {
                        AnimalsSequence[i].transform.DOMoveY(-9.15f, 0.5f).SetEase(Ease.Linear);
                    }
                }

                // This local shadows the field delay; the frame starts leaving 0.4 s after the
                // wrong animals begin sliding out.
                float delay = 0.5f;
                Cadru.DOMoveY(6.8f, 0.5f).SetEase(Ease.InBack).SetDelay(delay - 0.1f);
                int selected = Random.Range(0, goodFXClips.Length);

                rocoWaitDelay = goodFXClips[selected].Clip.length;
                sManager.Play(goodFXClips[selected]);

                Roco.transform.DOMoveY(-6, 1).SetDelay(rocoWaitDelay).SetEase(Ease.Linear);

                // The correct animal leaves only after the praise clip has played; its tween
                // completion decides the next step, e.g. with ToAsk 5 the fifth right answer ends
                // the game 0.2 s later.
                AnimalsSequence[goodPosIndex].transform.DOMoveY(-9.15f, 0.5f).SetDelay(rocoWaitDelay).OnComplete(delegate ()
                {
                    if (Asked >= ToAsk)
                    {
                        Invoke("DoEndGame", 0.2f);
                    }
                    else
                    {
                        StartGame();
                    }
                });
            }
        });
    }

    void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");
        die();
    }
}
