/*
 * Runs a multi-round word-group game. An animal is picked, and one word group is drawn as the
 * target. Logs, handled in pairs, each show one word from the target group and one from its
 * partner group. The player clicks the log in the active pair that shows a target word; the
 * character jumps to it, and hedgehogs along the way cost lives on contact. Each animal's time and
 * mistakes are kept in its PodiumStatistics. After the last round, the animals are sorted by Stats
 * onto the podium and the game ends.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Visual;
using System;
using EduUtils.Events;
using EduUtils.Visual.FadeScreen;
using EduUtils.GameUtil;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Interface;

public class WordsGroupdDetector : MainGameScript
{
    [SerializeField]
    LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;
    public Transform Character;
    public Transform Podium;
    public Transform[] Hedgehogs;
    public ObjectSequence[] LogsWordsSequence;
    public ObjectSequence Competitors;
    public ObjectSequence Captains;
    public AnimalSelector animal;
    public ObjectSequence WordGroups;

    private Randomizer groupRandom;
    /// <summary>
    /// Groups are paired by index, 0 with 1, 2 with 3 and so on, and the partner of the target
    /// supplies the wrong words.
    /// </summary>
    private int goodGroupIndex, badGroupIndex;

    /// <summary>
    /// Counts finished rounds. The podium is shown when a round ends with roundIndex at
    /// animal.Buttons.Length - 1.
    /// </summary>
    private int roundIndex;
    /// <summary>
    /// Correct clicks in the current round, which equals the number of rows passed.
    /// </summary>
    private int stepIndex;

    /// <summary>
    /// minIndex and maxIndex form the half-open range of log indices in the active pair.
    /// </summary>
    private int minIndex;
    private int maxIndex;
    private Vector3 characterInitPosition;
    /// <summary>
    /// Accumulated in Update while started is set; it is copied to the animal's gameTime when the
    /// round ends.
    /// </summary>
    private float animalRoundFinishTime;

    private bool started;

    public bool canClick = true;

    PodiumStatistics animalStats;
    /// <summary>
    /// Logs already clicked wrongly in the current row; further clicks on them are ignored, so each
    /// log costs at most one life per row.
    /// </summary>
    private List<ObjectSequence> BadClicks = new List<ObjectSequence>();

    FadeScreen fScreen;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // A round begins when the animal selector reports its choice.
        animal.selectedDone += DoStart;

        groupRandom = new Randomizer(WordGroups.children);
        characterInitPosition = Character.transform.position;

        foreach (ObjectSequence ls in LogsWordsSequence)
        {
            ls.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += LogClickEvent;
        }

        // The character's trigger is the only source of hedgehog hits. getNextRow disables its
        // BoxCollider2D and LogClickEvent enables it for the jump, so hits count only while
        // jumping.
        Character.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += HedgehogEnter;

        fScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        fScreen.transform.position = new Vector3(0, 3.5f, 0);

        fScreen.FadeEvent += FScreen_FadeEvent;
    }

    private void FScreen_FadeEvent(FadeScreen target, FadeState state)
    {
        // The end of a fade starts the next question, so a new round begins once the fade started
        // by getNextRow clears.
        if (state == FadeState.INVISIBLE)
        {
            PutQ();
        }
    }


    /// <summary>
    /// Any trigger entering the character counts as a hit, whatever its tag. Failures are recorded
    /// only while lives remain.
    /// </summary>
    private void HedgehogEnter(ColliderEventSystem eventTarget, Collider2D other)
    {
        sManager.Play(badFXClip);
        Debug.Log("Hit!!!...Bad. Tike life!");

        if (life.decreaseLifes() <= 0)
        {
            canClick = false;
            Debug.Log("End Game bad");
            die(0);
        }
        else
        {
            animalStats.failures++;

        }
    }
    void Update()
    {
        if (started)
            animalRoundFinishTime += Time.deltaTime;
    }
    void DoStart(int index)
    {
        // Starting below zero means the first getNextRow shift by 2 makes logs 0 and 1 the active
        // pair.
        minIndex = -2;
        maxIndex = 0;

        animalRoundFinishTime = 0;

        started = true;
        Competitors.setCurrentChildIndex(index);
        Captains.setCurrentChildIndex(index);
        WordGroups.transform.parent.gameObject.SetActive(true);

        // animalStats now refers to the chosen competitor, so this round's time and failures go to
        // it.
        animalStats = Competitors.CurrentChild.GetComponent<PodiumStatistics>();
        // A pick while the fade is still running leaves the round's start to the fade's end.
        if (fScreen.CurrentState != FadeState.IN_TRANSITION) FScreen_FadeEvent(null, FadeState.INVISIBLE);
    }

    void PutQ()
    {
        goodGroupIndex = groupRandom.getRandom();
        WordGroups.setCurrentChildIndex(goodGroupIndex);
        Captains.GetCurrentSavedComponent<ObjectSequence>().setCurrentChildIndex(goodGroupIndex);

        // Picks the partner group: 4 gives 5, and 5 gives 4.
        badGroupIndex = goodGroupIndex % 2 == 0 ? goodGroupIndex + 1 : goodGroupIndex - 1;

        Randomizer goodRandom = new Randomizer(LogsWordsSequence[goodGroupIndex].children);
        Randomizer badGroup = new Randomizer(LogsWordsSequence[badGroupIndex].children);
        // Each step handles logs i and i+1, so the log count is expected to be even. Random.Range
        // with ints excludes its upper bound, so rdIndex is i or i+1.
        for (int i = 0; i < LogsWordsSequence.Length; i += 2)
        {
            int rdIndex = UnityEngine.Random.Range(i, i + 2);
            LogsWordsSequence[rdIndex].setCurrentChildIndex(goodGroupIndex);

            for (int j = i; j < i + 2; j++)
            {
                LogsWordsSequence[j].setCurrentChildIndex(j == rdIndex ? goodGroupIndex : badGroupIndex);
                // Each log's current child is itself an ObjectSequence of words; choosing its
                // child chooses the word shown.
                ObjectSequence os = LogsWordsSequence[j].CurrentChild.GetComponent<ObjectSequence>();
                os.setCurrentChildIndex(j == rdIndex ? goodRandom.getRandom() : badGroup.getRandom());
            }
        }

        for (int i = 0; i < LogsWordsSequence.Length; i++)
        {
            LogsWordsSequence[i].gameObject.SetActive(true);
        }

        getNextRow();

    }

    /// <summary>
    /// Runs after PutQ and after each finished jump. It either opens the next pair of logs or ends
    /// the round.
    /// </summary>
    void getNextRow()
    {
        Character.GetComponent<BoxCollider2D>().enabled = false;
        for (int i = 0; i < Hedgehogs.Length; i++)
        {
            // Only the hedgehog at stepIndex - 1 keeps its collider enabled; the others are
            // disabled.
            if (i == stepIndex - 1)
                Hedgehogs[i].GetComponent<CircleCollider2D>().enabled = true;
            else
                Hedgehogs[i].GetComponent<CircleCollider2D>().enabled = false;
        }

        // A round has LogsWordsSequence.Length / 2 rows, so with 8 logs the fourth correct click
        // ends it.
        if (stepIndex >= LogsWordsSequence.Length / 2)
        {
            animalStats.gameTime = animalRoundFinishTime;
            if (roundIndex >= animal.Buttons.Length - 1)
            {
                GetPodiumResult();
                started = false;
                Debug.Log("Loading podium panel...");

                foreach (Transform hg in Hedgehogs)
                {
                    hg.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.Log("Level complete..load next!");
                // The next round's PutQ comes from the fade ending, and Restart moves the
                // character back and shows the selector after one second.
                stepIndex = 0;
                roundIndex++;
                fScreen.FadeInOut(1.0f, 1.0f);

                StartCoroutine(Restart());
            }
        }
        else
        {
            // Shifting both bounds by 2 moves to the next pair: logs 0 and 1, then 2 and 3, and so
            // on.
            minIndex += 2;
            maxIndex += 2;
            canClick = true;

            BadClicks = new List<ObjectSequence>();

            // Only the active pair keeps its PolygonCollider2D enabled, so clicks on other rows
            // are not received.
            for (int i = 0; i < LogsWordsSequence.Length; i++)
            {
                if (i >= minIndex && i < maxIndex)
                {
                    LogsWordsSequence[i].GetComponent<PolygonCollider2D>().enabled = true;
                }
                else
                    LogsWordsSequence[i].GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
    }
    IEnumerator Restart()
    {
        yield return new WaitForSeconds(1.0f);
        Character.transform.position = characterInitPosition;
        animal.gameObject.SetActive(true);
    }
    void LogClickEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            if (BadClicks.Contains(target))
                return;

            // A log is correct when it shows the target group, which PutQ gives to exactly one log
            // in each pair.
            int currentIndex = target.CurrentChildIndex;
            if (currentIndex == goodGroupIndex)
            {
                sManager.Play(goodFXClip);
                Debug.Log("Good!");
                stepIndex++;
                // Clicking stays locked and the pair's colliders stay off until the jump ends and
                // getNextRow opens the next pair.
                canClick = false;

                for (int i = minIndex; i < maxIndex; i++)
                {
                    LogsWordsSequence[i].GetComponent<PolygonCollider2D>().enabled = false;
                }

                Character.GetComponent<BoxCollider2D>().enabled = true;

                // Jumps to the clicked log over one second, then continues with getNextRow when
                // the tween completes.
                Character.DOJump(target.transform.position, 2.0f, 0, 1.0f).OnComplete(getNextRow);
                target.gameObject.SetActive(false);
            }
            else
            {
                sManager.Play(badFXClip);
                // Recording the wrong log means clicking it again does nothing until the next row
                // resets BadClicks.
                BadClicks.Add(target);

                if (life.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("End Game bad");
                    die(0);
                }
                else
                {
                    animalStats.failures++;
                    Debug.Log("Bad!");
                }
            }

        }
    }

    void GetPodiumResult()
    {
        Podium.gameObject.SetActive(true);
        // Stops every running tween before the results are shown.
        DOTween.KillAll();
        List<PodiumStatistics> pStats = new List<PodiumStatistics>();
        // Every child of Character is expected to carry a PodiumStatistics. Each one is logged and
        // collected, and animalStats is overwritten along the way.
        for (int i = 0; i < Character.transform.childCount; i++)
        {
            animalStats = Character.transform.GetChild(i).GetComponent<PodiumStatistics>();

            Debug.Log(Character.transform.GetChild(i).name + " a terminat in " + System.Math.Round(animalStats.gameTime, 2) + " secunde si a gresit de " + animalStats.failures + " ori");
            Debug.Log(Character.transform.GetChild(i).name + " a acumulat " + System.Math.Round(animalStats.Stats) + " puncte");

            pStats.Add(animalStats);
        }
        PodiumStatistics[] stats = pStats.ToArray();
        // Sorts in ascending order of Stats, so podium slot 0 gets the lowest value.
        Array.Sort(stats, SortByStats);
        ObjectSequence[] PodiumFarmers = Podium.GetComponentsInChildren<ObjectSequence>();
        // Matches each sorted entry to the Character child with the same name and shows that
        // child's index at the same podium position. If child 1 has the smallest Stats,
        // PodiumFarmers[0] shows 1.
        for (int i = 0; i < stats.Length; i++)
        {
            for (int j = 0; j < Character.transform.childCount; j++)
            {
                if (Character.transform.GetChild(j).name.Equals(stats[i].gameObject.name))
                {
                    PodiumFarmers[i].setCurrentChildIndex(j);
                }
            }
        }

        // DoEndGame is called by name three seconds later, leaving the podium on screen.
        Invoke("DoEndGame", 3.0f);
    }

    /// <summary>
    /// Ascending comparer on Stats. Equal values return 0, and since Array.Sort is unstable, tied
    /// animals may end up in either order.
    /// </summary>
    int SortByStats(PodiumStatistics pod1, PodiumStatistics pod2)
    {
        if (pod1.Stats == pod2.Stats)
            return 0;
        else if (pod1.Stats < pod2.Stats)
            return -1;
        else
            return 1;

    }

    /// <summary>
    /// The success end, die(1), as opposed to die(0) used when lives run out.
    /// </summary>
    void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");
        die(1);
    }
}
