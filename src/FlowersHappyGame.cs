/*
 * Runs a round-based listening game for up to toAsk correct answers. Each round picks a group,
 * draws a clip index not used in earlier rounds, and shows that clip's flower image in a random
 * slot. The other slots get images with different names. Clicking a flower plays the clip of its
 * current image. Clicking the check button of the right slot sends Trompa over it and drops a
 * Picatura, whose trigger marks the flower, hides the flowers and starts the next round. A wrong
 * check costs a life.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlowersHappyGame : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip[] FlowersClips;
    public AudioClip GoodFX, BadFX;
    public ObjectSequence[] Flowers;
    public ObjectSequence[] FlowerSequence;
    public GameObject[] CheckButtons;
    public Transform Trompa;
    public Transform Picatura;
    public ObjectSequence HoneyGroupSequence;

    private Randomizer groupRnd;
    private int groupIndex;

    private Randomizer ClipRnd;
    private Randomizer flowerPosRnd;
    private Randomizer badFlowerImageRnd;
    private int flowerGoodPosIndex;
    private int clipIndex;
    private int badFlowerIndex;

    /// <summary>
    /// Group is a struct, so Contains compares by value and matches any earlier round with the same
    /// clip index.
    /// </summary>
    private List<Group> UsedClips = new List<Group>();

    [ReadOnly]
    public int Asked = 0;
    private int toAsk = 5;

    private SoundManager sManager;
    private SoundClip[] FlowersClipsFX;
    private SoundClip GoodFXClip;
    private SoundClip BadFXClip;

    private bool isGood = false;
    private float yValue;
    private int idx;

    public float yAx;

    private Transform WtherDrop;
    public struct Group
    {
        public int cIndex;
    }
    public bool canClick = true;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        FlowersClipsFX = new SoundClip[FlowersClips.Length];
        for(int i = 0; i < FlowersClips.Length; i++)
        {
            FlowersClipsFX[i] = sManager.addSound(FlowersClips[i], "SFX");
        }
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        flowerPosRnd = new Randomizer(0, 2, true);
        badFlowerImageRnd = new Randomizer(0, 42, true);
        groupRnd = new Randomizer(0, 4,true);

        foreach(ObjectSequence flower in Flowers)
        {
            flower.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += DoFlowerClick;
        }
        foreach(GameObject btn in CheckButtons)
        {
            btn.GetOrAddComponent<MouseEventSystem>().MouseEvent += DoCheck;
        }
        PutQ();
    }

    private void PutQ()
    {
        if(Asked >= toAsk)
        {
            canClick = false;
            Debug.Log("END GAME GOOD!");
            this.die(1);
            return;
        }
        // The group picks both the HoneyGroupSequence child and, through GetRandomizerValues, the
        // range of clip indices for the round.
        groupIndex = groupRnd.getRandom(false);
        HoneyGroupSequence.setCurrentChildIndex(groupIndex);
        GetRandomizerValues(groupIndex);

        Group tempGroup;
        // Draws again until the clip index is one no earlier round used.
        do
        {
            clipIndex = ClipRnd.getRandom(false);
            tempGroup = new Group()
            {
                cIndex = clipIndex
            };
            
        } while (UsedClips.Contains(tempGroup));
        UsedClips.Add(tempGroup);
        flowerGoodPosIndex = flowerPosRnd.getRandom(false);
        FlowerSequence[flowerGoodPosIndex].setCurrentChildIndex(clipIndex);
        // The good image's child name is what the other slots must not match. Each one redraws
        // from the full image range until its name differs.
        string goodName = FlowerSequence[flowerGoodPosIndex].CurrentChild.name;

        string tempName;
        for(int i = 0; i < FlowerSequence.Length; i++)
        {
            // Resets every slot to child 0 and re-enables the colliders a wrong answer turned off.
            // Flowers and CheckButtons are indexed by FlowerSequence's length, so all three arrays
            // must be the same size.
            Flowers[i].setCurrentChildIndex(0);
            Flowers[i].GetComponent<PolygonCollider2D>().enabled = true;
            CheckButtons[i].GetComponent<CircleCollider2D>().enabled = true;
            if(i != flowerGoodPosIndex)
            {
                do
                {
                    badFlowerIndex = badFlowerImageRnd.getRandom(false);
                    FlowerSequence[i].setCurrentChildIndex(badFlowerIndex);
                    tempName = FlowerSequence[i].CurrentChild.name;
                } while (tempName.Equals(goodName));
                FlowerSequence[i].setCurrentChildIndex(badFlowerIndex);
            }
        }
        // With isGood false, FlowersDisplay raises the flowers to y -3.23 instead of hiding them.
        isGood = false;
        StartCoroutine(FlowersDisplay());
    }

    private void GetRandomizerValues(int index)
    {
        // Reads the groupIndex field, which equals the argument at its only call. An index outside
        // 0 to 4 leaves the previous ClipRnd in place.
        switch (groupIndex)
        {
            case 0:
                ClipRnd = new Randomizer(0, 10, true);
                break;
            case 1:
                ClipRnd = new Randomizer(11, 15, true);
                break;
            case 2:
                ClipRnd = new Randomizer(16, 24, true);
                break;
            case 3:
                ClipRnd = new Randomizer(25, 37, true);
                break;
            case 4:
                ClipRnd = new Randomizer(38, 42, true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// After 0.5 s, moves each flower's parent 0.2 s apart, up to -3.23 to show or down to -8.12
    /// after a correct answer. After a correct answer it calls PutQ, which starts another pass with
    /// isGood false to bring the flowers back. Clicks are re-enabled 1 s later only while rounds
    /// remain.
    /// </summary>
    private IEnumerator FlowersDisplay()
    {
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < Flowers.Length; i++)
        {
            if (!isGood)
            {
                yValue = -3.23f;
            }
            else 
            {
                yValue = -8.12f;
            }
            Flowers[i].transform.parent.transform.DOMoveY(yValue, .5f);
            yield return new WaitForSeconds(.2f);
        }
        yield return new WaitForSeconds(.2f);
        if (isGood)
        {
            PutQ();
        }
        yield return new WaitForSeconds(1f);
        if(Asked < toAsk)
        {
            canClick = true;
        }
    }

    private void DoCheck(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && canClick)
        {
            int clicked = Array.IndexOf(CheckButtons, target);
            // Kept so DoWatherDestroy knows which flower to mark once the drop lands.
            idx = clicked;
            if (clicked == flowerGoodPosIndex)
            {
                canClick = false;
                // Asked rises at click time, so after the last correct answer FlowersDisplay
                // leaves clicks disabled and PutQ ends the game.
                Asked++;
                // A zero-length move snaps Trompa horizontally over the chosen slot before DoAnim
                // runs.
                Trompa.transform.DOMoveX(FlowerSequence[clicked].transform.position.x, 0f).OnComplete(DoAnim);
            }
            else
            {
                // A wrong slot's button and flower stop taking clicks for the rest of the round,
                // and the flower shows child 2.
                target.GetComponent<CircleCollider2D>().enabled = false;
                Flowers[clicked].GetComponent<PolygonCollider2D>().enabled = false;
                sManager.Play(BadFXClip);
                Flowers[clicked].setCurrentChildIndex(2);
                Debug.Log("Bad!");
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    canClick = false;
                    Debug.Log("End Game Bad");
                    this.die(0);
                    return;
                }
            }
        }
    }

    private void DoAnim()
    {
        // Once Trompa reaches y 5.7, a drop is spawned at its first child, and the drop's trigger
        // entry calls DoWatherDestroy.
        Trompa.transform.DOMoveY(5.7f, .5f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            WtherDrop = Instantiate(Picatura, Trompa.transform.GetChild(0).transform.position, Quaternion.identity);
            WtherDrop.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += DoWatherDestroy;
        });
    }

    private void DoWatherDestroy(ColliderEventSystem eventTarget, Collider2D other)
    {
        // The first trigger contact removes the drop, shows flower child 1, raises Trompa back to
        // 7.15 and starts the hide-then-next-round display.
        Destroy(WtherDrop.gameObject);
        Flowers[idx].setCurrentChildIndex(1);
        sManager.Play(GoodFXClip);
        isGood = true;
        Debug.Log("Good!");
        Trompa.transform.DOMoveY(7.15f, .5f);
        StartCoroutine(FlowersDisplay());
    }

    private void DoFlowerClick(ObjectSequence target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && canClick)
        {
            int clicked = Array.IndexOf(Flowers, target);
            canClick = false;
            // FlowersClipsFX is indexed by the shown image's child index, so image i plays clip i.
            // Clicks stay blocked for the clip's length.
            int clickedIndex = FlowerSequence[clicked].CurrentChildIndex;
            sManager.Play(FlowersClipsFX[clickedIndex]);
            float delay = FlowersClipsFX[clickedIndex].Clip.length;
            StartCoroutine(DoOn(delay));

        }
    }

    private IEnumerator DoOn(float delay)
    {
        yield return new WaitForSeconds(delay);
        canClick = true;
    }
}
