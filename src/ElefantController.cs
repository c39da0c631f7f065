/*
 * Runs the elephant puzzle. ShowLevel builds a level from its LevelIndexManager. CellClick accepts
 * clicks on neighbouring cells, adjusts the step counter and tweens the elephant there. PassedDone
 * then checks the counter: at zero or below it costs a life and restarts the level. Stepping onto
 * a pool plays the drink pose, and after a fade the next level is shown. canClick blocks input
 * while a tween, restart or level change is pending.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual.FadeScreen;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.Events;

public class ElefantController : MainGameScript {
    [SerializeField]
    private AudioClip poolFX = null;
    [SerializeField]
    private AudioClip circleFX = null;
    [SerializeField]
    private AudioClip badFX = null;

    public LifeHUD lifeHUD;

    public ObjectSequence Level;
    public ObjectSequence elefantNumber;
    private int StartNumberIndex;
    private GridPoint startPosition;
    public ObjectSequence elefant;
    public ElefantGrid Grid;
    public int levelIndex;

    private LevelIndexManager MyLevel;

    private FadeScreen FScreen;
    private Vector3 numberPos;

    private SoundManager sManager;
    private SoundClip poolFXClip;
    private SoundClip circleFXClip;
    private SoundClip badFXClip;

    private bool canClick = true;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        poolFXClip = sManager.addSound(poolFX, "SFX");
        circleFXClip = sManager.addSound(circleFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        // The fade screen starts invisible, and FScreenEvent rebuilds the level each time a fade
        // returns to invisible.
        FScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        FScreen.FadeEvent += FScreenEvent;
        // Captured before ShowLevel moves the label, so it is the scene position of the number's
        // parent shifted 0.7 left with z set to 0. It is used only while the elephant shows child
        // 1.
        numberPos = new Vector3(elefantNumber.transform.parent.localPosition.x-0.7f, elefantNumber.transform.parent.localPosition.y);
        ShowLevel();
    }

    private void FScreenEvent(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            ShowLevel();
        }
    }
    private void ShowLevel()
    {
        Level.setCurrentChildIndex(levelIndex);
        elefantNumber.transform.parent.localPosition = new Vector3(0.5f, 0.31f,0);
        Grid = Level.CurrentChild.GetComponentInChildren<ElefantGrid>();
        MyLevel = Level.CurrentChild.GetComponent<LevelIndexManager>();
        // These values are restored by PassedDone after a failure, because play changes MyLevel's
        // own fields.
        StartNumberIndex = MyLevel.elephantNumberIndex;
        startPosition = MyLevel.currentPosition;
        foreach (ElefantCell cell in Grid)
        {
            // GetOrAddComponent reuses a MouseEventSystem already on the cell.
            cell.GetComponent<ElefantCell>().gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += CellClick;
        }
        // Parenting to the start cell and zeroing the local position puts the elephant at that
        // cell's centre.
        transform.parent = Grid[startPosition.x][startPosition.y].transform;
        transform.localPosition = Vector3.zero;
        elefant.setCurrentChildIndex(0);
        elefantNumber.setCurrentChildIndex(StartNumberIndex);

        foreach (ElefantCell cell in Grid)
        {
            cell.collected = false;
            // Restores the circle graphics that collecting shrank to zero scale.
            cell.cellSequnece.CurrentChild.transform.localScale = Vector3.one;
        }
        canClick = true;
    }

    private void CellClick(GameObject target,EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK && canClick)
        {
            ElefantCell touchedCell = target.GetComponent<ElefantCell>();
            // Obstacle cells are ignored before any neighbour check.
            if(touchedCell.type==ElefantCell.CellType.OBSTACALE_ROCK || touchedCell.type == ElefantCell.CellType.OBSTACLE_GRASS)
            {
                return;
            }
            GridPoint clickedPostion = Grid.getPositionOfDirectChild(touchedCell);
            GridPoint[] neigboors = Grid.getNeighbors(MyLevel.currentPosition,false);
            // Only cells returned by getNeighbors for the current position are accepted. Clicks on
            // any other cell do nothing.
            if (System.Array.IndexOf(neigboors, clickedPostion) != -1)
            {
                if (touchedCell.type == ElefantCell.CellType.POOL)
                {
                    sManager.Play(poolFXClip);
                    Debug.Log("Good!");
                    // A pool ends the level. There is no step tween and no counter change, and
                    // clicks stay blocked until ShowLevel runs for the next level.
                    canClick = false;
                    ElephantDrinkAnim(clickedPostion, target.transform);
                    return;
                }
                if (touchedCell.type == ElefantCell.CellType.PLUS_CIRCLE  ||  touchedCell.type== ElefantCell.CellType.MINUS_CIRCLE)
                {
                    // A collected circle adds nothing the second time, but walking onto it still
                    // costs a step.
                    if (!touchedCell.collected)
                    {
                        sManager.Play(circleFXClip);
                        ObjectSequence textSeq = touchedCell.cellSequnece.CurrentChild.GetComponent<ObjectSequence>();
                        if (touchedCell.type == ElefantCell.CellType.PLUS_CIRCLE)
                        {
                            // The plus amount is the nested child index, capped at 9. For example,
                            // a counter of 7 plus 4 becomes 9. Minus is not floored here;
                            // PassedDone clamps it.
                            MyLevel.elephantNumberIndex += textSeq.CurrentChildIndex;
                            if (MyLevel.elephantNumberIndex > 9)
                            {
                                MyLevel.elephantNumberIndex = 9;
                            }
                        }
                        else
                        {
                            MyLevel.elephantNumberIndex -= textSeq.CurrentChildIndex;
                        }
                        touchedCell.collected = true;
                        // textSeq's transform is the cell sequence's current child, so this hides
                        // the circle until ShowLevel sets its scale back to one.
                        textSeq.transform.localScale = Vector3.zero;
                    }
                }
                canClick = false;
                transform.parent = target.transform;
                // After reparenting, tweening the local position to zero moves the elephant from
                // the old cell to the new one in 0.5 s, then PassedDone runs.
                transform.DOLocalMove(Vector3.zero, 0.5f).SetEase( Ease.Linear).OnComplete(PassedDone);
                // The direction is old minus new. For example, (2,3) minus (3,3) gives (-1,0), so
                // child 2. An x of 1 gives child 3, a y of 1 gives child 0, and any other y gives
                // child 1.
                GridPoint tempDir = MyLevel.currentPosition-clickedPostion;
                if (tempDir.y == 0)
                {
                    elefant.setCurrentChildIndex(tempDir.x == 1 ? 3 : 2);
                }
                else
                {
                    elefant.setCurrentChildIndex(tempDir.y == 1 ? 0 : 1);
                }
                MyLevel.currentPosition = clickedPostion;
                if (elefant.CurrentChildIndex == 1)
                {
                    elefantNumber.transform.parent.localPosition = numberPos;
                }
                else
                {
                    elefantNumber.transform.parent.localPosition = new Vector3(0.5f, 0.31f, 0);
                }
                // This step cost is applied before PassedDone reads the counter at tween end. For
                // example, a counter of 3 on a minus-2 circle ends at 0 and fails.
                MyLevel.elephantNumberIndex--;
            }
        }
    }

    private void ElephantDrinkAnim(GridPoint clickedPostion,Transform target)
    {
        // Uses the same old-minus-new direction as CellClick, but maps to the drink children 7, 5,
        // 6 and 8. The elephant is then placed at a world offset from the pool with no tween.
        GridPoint tempDir = MyLevel.currentPosition - clickedPostion;
        if (tempDir.y == 0)
        {
            elefant.setCurrentChildIndex(tempDir.x == 1 ? 7 : 5);
        }
        else
        {
            elefant.setCurrentChildIndex(tempDir.y == 1 ? 6 : 8);
        }
        switch (elefant.CurrentChildIndex)
        {
            case 7:
                transform.position = new Vector3(target.position.x,target.position.y-0.35f);
                break;
            case 5:
                transform.position = new Vector3(target.position.x, target.position.y + 0.75f);
                break;
            case 6:
                transform.position = new Vector3(target.position.x +0.5f, target.position.y + 0.7f);
                break;
            case 8:
                transform.position = new Vector3(target.position.x - 0.5f, target.position.y + 0.7f);
                break;
            default:
                break;
        }
        // ShowNextLevel is called by name after 2 s so the drink pose stays visible.
        Invoke("ShowNextLevel", 2f);
    }
    private void ShowNextLevel()
    {
        levelIndex++;
        // Detaches the elephant from the finished level's cell before the level changes.
        transform.parent = null;
        if (levelIndex >= Level.children.Length)
        {
            Debug.Log("END GAME GOOD!");
            this.die(1);
            return;
        }
        // The fade's return to invisible triggers ShowLevel with the incremented levelIndex.
        FScreen.FadeInOut(0.5f, 0.5f);
        Debug.Log("Good...Loading Next Level!");
    }
    private void PassedDone()
    {
        canClick = true;
        // At zero or below, the counter is clamped to 0 for display and a life is lost. With no
        // lives left the game ends with die(0). Otherwise the start position and counter are
        // restored, child 4 is shown, and after 2 s ShowLevel rebuilds the level and re-enables
        // clicks.
        if (MyLevel.elephantNumberIndex <= 0)
        {
            if (MyLevel.elephantNumberIndex < 0)
            {
                MyLevel.elephantNumberIndex = 0;
            }
            elefantNumber.setCurrentChildIndex(MyLevel.elephantNumberIndex);
            canClick = false;
            if (lifeHUD.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                this.die(0);
                return;
            }
            sManager.Play(badFXClip);
            transform.DOKill();
            MyLevel.currentPosition = startPosition;
            MyLevel.elephantNumberIndex = StartNumberIndex;
            elefant.setCurrentChildIndex(4);
            Invoke("ShowLevel", 2f);
            return;
        }
        else
        {
            elefantNumber.setCurrentChildIndex(MyLevel.elephantNumberIndex);
        }

    }
}
