/*
 * Runs a hangman-style spelling game: a random picture is shown, its name is the word to spell,
 * and letter balls roll across the screen. Clicking a ball whose letter is in the word starts
 * doGoodAnim, where the spider drops, lifts the ball and sends its letter to its slot under the
 * picture; a wrong ball costs a life on its first click. putQ starts each word and calls die(1)
 * after toAsk words, while losing every life calls die(0). canClick blocks input for the whole
 * pickup animation.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderHangmanGame : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX;
    public AudioClip badFX;

    public int toAsk = 5;

    public ObjectSequence spider;
    public ObjectSequence[] spiders;
    public ObjectSequence[] pictureLetters;
    public GameObject[] lines;
    public ObjectSequence picture;

    public Transform letterSpawn;
    public Transform[] letterTargets;
    public Transform letterExit;

    public SpiderLetterBall ballPrefab;

    private int asked = 0;
    private TimeCalculator ballSpeed = new TimeCalculator(1f, 0.1f);

    /// <summary>
    /// A letter's index in this array is the child index that shows it in every letter sequence,
    /// both for the word slots and for the balls.
    /// </summary>
    private string[] letterMap = { "J", "U", "N", "G", "L", "Ă", "P", "R", "Â", "C", "O", "A", "E", "M", "T", "B", "Z", "I", "S", "D" };
    private string currentWord;
    /// <summary>
    /// Word positions already filled for the current word, used to send a repeated letter to a
    /// second slot.
    /// </summary>
    private List<int> letterPosition = new List<int>();

    private Randomizer pictureRandom;
    public float defaultDelay;

    private bool canClick;

    private List<SpiderLetterBall> badClicks;
    private List<SpiderLetterBall> onScreenLetters;
    private int goodClicks;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Draws pictures from among the children of picture.
        pictureRandom = new Randomizer(picture.children);
        putQ();
    }

    private void putQ()
    {
        if (asked >= toAsk)
        {
            Debug.Log("end game good!");
            die(1);
            return;
        }
        int index = pictureRandom.getRandom();
        picture.setCurrentChildIndex(index);

        // The word to spell is the name of the chosen picture child.
        currentWord = picture.CurrentChild.name;
        Debug.Log(currentWord);

        char[] chars = currentWord.ToCharArray();
        int wordLength = currentWord.Length;

        for (int i = 0; i < lines.Length; i++)
        {
            // Slots past the word length hide their line, and all letter sprites start hidden
            // until doGoodAnim reveals them; lines must be at least as long as the longest word.
            bool activeLine = i < wordLength;
            lines[i].SetActive(activeLine);

            pictureLetters[i].gameObject.SetActive(false);

            if (activeLine)
            {
                int child = Array.IndexOf(letterMap, chars[i].ToString());
                pictureLetters[i].setCurrentChildIndex(child);
            }
        }

        spawnLetters(chars);

        // asked counts words started, so the check at the top ends the game once toAsk words are
        // done.
        goodClicks = 0;
        asked++;
    }

    private void spawnLetters(char[] wordChars)
    {
        // Pads the word with random letters not already in it until it has 8; a 3-letter word gets
        // 5 distinct extras, and a word of 8 or more gets none.
        string s = new string(wordChars);

        Randomizer r = new Randomizer(letterMap);
        while (s.Length < 8)
        {
            string nextLetter = letterMap[r.getRandom()];
            if (!s.Contains(nextLetter))
            {
                s += nextLetter;
            }
        }

        wordChars = s.ToCharArray();
        // Shuffled so the word's letters do not roll in in order.
        ArrayUtils.randomize(ref wordChars);

        onScreenLetters = new List<SpiderLetterBall>();
        // One ball per character, so a letter used twice in the word gets two balls.
        for (int i = 0; i < wordChars.Length; i++)
        {
            int child = Array.IndexOf(letterMap, wordChars[i].ToString());
            SpiderLetterBall ball = Instantiate(ballPrefab);
            ball.letter.setCurrentChildIndex(child);
            // Balls start one after another, defaultDelay seconds apart.
            ball.MoveBall(defaultDelay * i);
            ball.gameObject.AddComponent<LetterBallEvent>().MouseEvent += doLetterClick;

            onScreenLetters.Add(ball);
        }

        // Fresh lists for each word; the previous word's balls were destroyed at the end of
        // doGoodAnim.
        badClicks = new List<SpiderLetterBall>();
        letterPosition.Clear();

        canClick = true;
    }

    private void doLetterClick(SpiderLetterBall target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            string targetLetter = letterMap[target.letter.CurrentChildIndex];
            // A ball counts as right if its letter appears anywhere in the word.
            if (currentWord.Contains(targetLetter))
            {
                canClick = false;
                sManager.Play(goodFXClip);
                Debug.Log("good click");

                SpriteRenderer[] renderers = target.GetComponentsInChildren<SpriteRenderer>();
                foreach (SpriteRenderer r in renderers)
                {
                    r.sortingLayerName = "foreground2";
                }

                // Stops the ball's rolling tweens so the pickup tweens move it alone.
                target.tweenMove.Kill();
                target.tweenRotation.Kill();

                StartCoroutine(doGoodAnim(target));
            }
            else
            {
                // Each wrong ball costs a life only on its first click.
                if (!badClicks.Contains(target))
                {
                    badClicks.Add(target);
                    sManager.Play(badFXClip);
                    Debug.Log("bad click");

                    if (lifeHUD.decreaseLifes() <= 0)
                    {
                        canClick = false;
                        Debug.Log("End Game Bad");

                        die(0);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pickup sequence, each step waiting for its tween: the spider moves over the ball while the
    /// ball turns upright, the ball drops to y -3.25, the spider descends to 0.42 above it, then
    /// rises to y 8.06 carrying the ball while the letter flies to its slot and fades out.
    /// </summary>
    IEnumerator doGoodAnim(SpiderLetterBall target)
    {
        string targetLetter = letterMap[target.letter.CurrentChildIndex];

        float duration = ballSpeed.calcTime(spider.transform.position, new Vector3(target.transform.position.x, spider.transform.position.y, 0));
        target.transform.DOLocalRotate(Vector3.zero, duration).SetEase(Ease.Linear);
        spider.transform.DOMoveX(target.transform.position.x, duration).SetEase(Ease.Linear);

        yield return new WaitForSeconds(duration);

        //Move down
        target.transform.DOMoveY(-3.25f, 0.4f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.4f);

        Vector3 targetP = target.transform.position;
        targetP.y += 0.42f;
        duration = ballSpeed.calcTime(spider.transform.position, targetP);
        spider.transform.DOMove(targetP, duration).SetEase(Ease.Linear);

        yield return new WaitForSeconds(duration);

        targetP = spider.transform.position;
        targetP.y = 8.06f;
        // The current spider's own sequence shows child 1 while carrying and returns to child 0
        // after the drop-off.
        spiders[spider.CurrentChildIndex].GetComponent<ObjectSequence>().setCurrentChildIndex(1);
        duration = ballSpeed.calcTime(spider.transform.position, targetP);
        spider.transform.DOMove(targetP, duration).SetEase(Ease.Linear);

        target.transform.parent = spider.transform;
        // The letter is unparented so it flies to its word slot on its own while the ball rises
        // with the spider.
        target.letter.transform.parent = null;
        GameObject letter = target.letter.gameObject;

        // A letter appearing twice fills its first position, then its last; in a word with A at 1
        // and 3, the first A goes to 1 and the second to 3.
        int letterIndex = currentWord.IndexOf(targetLetter);
        if (letterPosition.Contains(letterIndex))
        {
            letterIndex = currentWord.LastIndexOf(targetLetter);
        }
        letterPosition.Add(letterIndex);

        letter.transform.DOMove(pictureLetters[letterIndex].transform.position, duration).SetEase(Ease.Linear);
        letter.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), duration).SetEase(Ease.Linear);

        yield return new WaitForSeconds(duration);
        GameObject.Destroy(letter);
        GameObject.Destroy(target.gameObject);
        pictureLetters[letterIndex].gameObject.SetActive(true);

        //Move up
        spiders[spider.CurrentChildIndex].GetComponent<ObjectSequence>().setCurrentChildIndex(0);
        spider.transform.DOMoveY(4.79f, 0.2f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.2f);

        goodClicks++;
        // Each character has its own ball, so the word is done after one pickup per character.
        if (goodClicks >= currentWord.Length)
        {
            Debug.Log("Word done!");
            float timeToWait = 0f;
            for (int i = 0; i < onScreenLetters.Count; i++)
            {
                SpiderLetterBall ball = onScreenLetters[i];
                // Picked balls were destroyed, and Unity compares destroyed objects equal to null,
                // so only the unpicked ones are sent to letterExit.
                if (ball != null)
                {
                    ball.tweenMove.Kill();
                    ball.tweenRotation.Kill();

                    duration = ballSpeed.calcTime(ball.transform.position, letterExit.position);
                    ball.transform.DOMove(letterExit.position, duration).SetEase(Ease.Linear);

                    // Tracks the longest exit move so the balls are destroyed only after all have
                    // arrived.
                    if (timeToWait < duration)
                    {
                        timeToWait = duration;
                    }
                }
            }

            yield return new WaitForSeconds(timeToWait);

            foreach (SpiderLetterBall ball in onScreenLetters)
            {
                if (ball != null)
                {
                    GameObject.Destroy(ball.gameObject);
                }
            }

            yield return new WaitForSeconds(0.5f);
            putQ();
        }
        else
        {
            // Input reopens only while letters of the word are still missing.
            canClick = true;
        }
    }
}
