/*
 * Runs an ordering game in which each platform shows a different random animal child, and the
 * player must click the platforms in ascending order of those child indexes while a firefly flies
 * to each clicked platform. A right click sends the platform up to the next word slot; a wrong
 * click brings in the chameleon, whose tongue catches the firefly and costs a life.
 * DoPlatformClick locks input through canClick, and the tween callbacks in DoFly and DoEat unlock
 * it when their animations finish. Two rounds are played before die(1), and running out of lives
 * calls die(0).
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayingWithWordsGame : MainGameScript
{
    /// <summary>
    /// Platforms clicked wrongly since the last right click; further clicks on them are ignored
    /// until a right click clears the list.
    /// </summary>
    private List<GameObject> badClick = new List<GameObject>();
    /// <summary>
    /// Child indexes shown this round, sorted ascending, so entry listIndex is the one the next
    /// right click must match.
    /// </summary>
    private List<int> GoodSortList = new List<int>();
    /// <summary>
    /// Never cleared, so the second round draws animals that were not shown in the first.
    /// </summary>
    private List<int> UsedAnimals = new List<int>();

    public AudioClip ClickFX;
    public AudioClip GoodFX;
    public AudioClip BadFX;

    public LifeHUD lifeHud;

    public Transform Licurici;
    public ObjectSequence Cameleon;
    public Transform Tongue;

    public GameObject[] Platforms;
    private ObjectSequence[] PlatformAnimalsSequence;
    public ObjectSequence[] TopWordsSequence;

    private Randomizer PlatformAnimalRandom;
    private int PlatfromAnimalIndex;

    private TimeCalculator tCalc;
    private TimeCalculator tongueCalc;
    public float mSpeed;
    public float tongueSpeed;

    private float timeToMove;
    /// <summary>
    /// Starts at -1 so DoStart makes it 0 for the first round and 1 for the second; DoFly ends the
    /// game once it is 1 or more.
    /// </summary>
    private int Asked = -1;

    private Vector3 licuriciInitPosition;
    private Vector3[] PlatformsInitPositions;

    private SoundManager sManager;
    private SoundClip ClickFXClip;
    private SoundClip GoodFXClip;
    private SoundClip BadFXClip;

    private int listIndex;
    private int MaxIndex;
    private bool isCorect;

    public bool canClick = true;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        ClickFXClip = sManager.addSound(ClickFX, "SFX");
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");

        tCalc = new TimeCalculator(mSpeed, 1);
        tongueCalc = new TimeCalculator(tongueSpeed, 1);

        // Supplies candidate child indexes for the platform animals; DoStart redraws until it gets
        // one not yet used.
        PlatformAnimalRandom = new Randomizer(0, 22, true);

        PlatformAnimalsSequence = new ObjectSequence[Platforms.Length];
        PlatformsInitPositions = new Vector3[Platforms.Length];

        licuriciInitPosition = Licurici.transform.position;

        for (int i = 0; i < Platforms.Length; i++)
        {
            PlatformsInitPositions[i] = Platforms[i].transform.position;
            // Each platform's first child holds the sequence that selects which animal it shows.
            PlatformAnimalsSequence[i] = Platforms[i].transform.GetChild(0).GetComponent<ObjectSequence>();
        }

        foreach (GameObject Platform in Platforms)
        {
            Platform.GetOrAddComponent<EduUtils.Events.MouseEventSystem>().MouseEvent += DoPlatformClick;
        }

        DoStart();
    }

    private void DoStart()
    {
        GoodSortList.Clear();
        listIndex = 0;

        for (int i = 0; i < PlatformAnimalsSequence.Length; i++)
        {
            // Hides every word slot at once; DoFly scales slot listIndex - 1 back up when it is
            // filled. TopWordsSequence needs at least as many entries as Platforms.
            TopWordsSequence[i].transform.DOScale(0, 0);
            do
            {
                PlatfromAnimalIndex = PlatformAnimalRandom.getRandom();
            }
            while (UsedAnimals.Contains(PlatfromAnimalIndex));
            UsedAnimals.Add(PlatfromAnimalIndex);
            PlatformAnimalsSequence[i].setCurrentChildIndex(PlatfromAnimalIndex);
            GoodSortList.Add(PlatfromAnimalIndex);
            // Undoes the move and fades that DoFly applied to platforms cleared last round, and
            // re-enables their colliders below.
            Platforms[i].transform.position = PlatformsInitPositions[i];
            Platforms[i].GetComponent<SpriteRenderer>().DOFade(1, 0);
            Platforms[i].transform.GetChild(0).GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 0);
            Platforms[i].GetComponent<PolygonCollider2D>().enabled = true;
        }
        Asked++;
        MaxIndex = 0;
        // Example: animals 7, 3 and 15 on platforms 0 to 2 give [3, 7, 15], so platform 1 must be
        // clicked first, then 0, then 2.
        GoodSortList.Sort();
        canClick = true;
    }

    private void DoPlatformClick(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.DOWN && canClick)
        {
            // A platform already marked wrong is ignored without playing a sound or locking input.
            if (badClick.Contains(target))
            {
                return;
            }

            int index = Array.IndexOf(Platforms, target);

            sManager.Play(ClickFXClip);
            // Input stays locked until the tweens in DoFly or DoEat finish.
            canClick = false;

            int SortAnimalGameIndex = PlatformAnimalsSequence[index].CurrentChildIndex;
            if (SortAnimalGameIndex == GoodSortList[listIndex])
            {
                badClick.Clear();
                target.GetComponent<PolygonCollider2D>().enabled = false;
                Debug.Log("Good!");
                // MaxIndex counts right clicks this round and tells DoFly when the round is over;
                // listIndex moves on to the next expected entry.
                MaxIndex++;
                listIndex++;
                isCorect = true;
                DoFly(index);
            }
            else
            {
                // isCorect stays false, so DoFly takes the chameleon branch.
                badClick.Add(target);
                Debug.Log("Bad!");
                DoFly(index);
            }
        }
    }

    private void DoFly(int index)
    {
        // Sets the firefly's facing by platform index: platforms 1 and 4 flip it, all others do
        // not.
        switch (index)
        {
            case 0: Licurici.GetComponent<SpriteRenderer>().flipX = false; break;
            case 1: Licurici.GetComponent<SpriteRenderer>().flipX = true; break;
            case 2: Licurici.GetComponent<SpriteRenderer>().flipX = false; break;
            case 3: Licurici.GetComponent<SpriteRenderer>().flipX = false; break;
            case 4: Licurici.GetComponent<SpriteRenderer>().flipX = true; break;
            default: Licurici.GetComponent<SpriteRenderer>().flipX = false; break;
        }
        timeToMove = tCalc.calcTime(Licurici.transform.position, Platforms[index].transform.position);

        Licurici.transform.DOMove(Platforms[index].transform.position, timeToMove).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            if (isCorect)
            {
                sManager.Play(GoodFXClip);
                // listIndex was already incremented in DoPlatformClick, so listIndex - 1 is the
                // slot for this click; the first right click fills slot 0.
                timeToMove = tCalc.calcTime(Licurici.transform.position, TopWordsSequence[listIndex - 1].transform.position);
                // The fades last 0.5 s longer than the move, so the platform is still fading when
                // it reaches the slot.
                Platforms[index].GetComponent<SpriteRenderer>().DOFade(0, timeToMove + 0.5f);
                PlatformAnimalsSequence[index].CurrentChild.GetComponent<SpriteRenderer>().DOFade(0, timeToMove + 0.5f);
                Platforms[index].transform.DOMove(TopWordsSequence[listIndex - 1].transform.position, timeToMove).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    TopWordsSequence[listIndex - 1].transform.DOScale(1, 0.2f);
                    // The slot shows the same child index as the platform that flew to it.
                    TopWordsSequence[listIndex - 1].setCurrentChildIndex(PlatformAnimalsSequence[index].CurrentChildIndex);
                    Licurici.transform.DOMove(licuriciInitPosition, 0.5f).OnComplete(delegate ()
                    {
                        Licurici.GetComponent<SpriteRenderer>().flipX = false;
                        Licurici.transform.rotation = Quaternion.identity;
                        isCorect = false;
                        canClick = true;
                        // The round is over once every platform was clicked rightly; after the
                        // second round (Asked 1) the game ends, otherwise round two starts.
                        if (MaxIndex >= Platforms.Length)
                        {
                            if (Asked >= 1)
                            {
                                // Invoke finds the method by its name string, so renaming
                                // DoEndGame breaks this call.
                                Invoke("DoEndGame", 0.5f);
                            }
                            else
                            {
                                DoStart();
                            }
                        }
                    });
                });
            }
            else
            {
                // Wrong click: the chameleon's parent slides to x 8.8 before the tongue attack,
                // and DoEat slides it back to x 11.
                Cameleon.transform.parent.transform.DOMoveX(8.8f, 0.5f).OnComplete(delegate ()
                {
                    DoEat();
                });
            }
        });
    }

    private void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");

        // die(1) is used for this good ending, die(0) in DoEat when lives run out.
        die(1);
    }

    private void DoEat()
    {
        Tongue.gameObject.SetActive(true);
        // Saved so the tongue can return to where it started after reaching the firefly.
        Vector3 tongueInitPosition = Tongue.transform.position;
        Cameleon.setCurrentChildIndex(1);

        Tongue.transform.LookAt2D(Licurici);

        timeToMove = tongueCalc.calcTime(Tongue.position, Licurici.position);
        Tongue.transform.rotation = Quaternion.Euler(180, 180, Tongue.transform.eulerAngles.z);

        Tongue.transform.DOMove(Licurici.position, timeToMove).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            // Parenting the firefly to the tongue makes it ride back with the tongue.
            Licurici.transform.parent = Tongue.transform;
            Tongue.transform.DOMove(tongueInitPosition, timeToMove).OnComplete(delegate ()
            {
                sManager.Play(BadFXClip);

                // With no lives left the game ends here, leaving the tongue out, the firefly
                // attached and canClick false.
                if (lifeHud.decreaseLifes() <= 0)
                {
                    Debug.Log("END GAME BAD!");

                    die(0);
                    return;
                }

                Tongue.transform.rotation = Quaternion.identity;
                Tongue.gameObject.SetActive(false);
                Cameleon.setCurrentChildIndex(0);
                // Input reopens and the firefly is detached and reset only after the chameleon has
                // slid back to x 11.
                Cameleon.transform.parent.transform.DOMoveX(11, 0.5f).OnComplete(delegate ()
                {
                    canClick = true;
                    Licurici.transform.parent = null;
                    Licurici.transform.rotation = Quaternion.identity;
                    Licurici.GetComponent<SpriteRenderer>().flipX = false;
                    Licurici.transform.position = licuriciInitPosition;
                });
            });
        });
    }
}
