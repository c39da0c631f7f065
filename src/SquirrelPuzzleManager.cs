/*
 * Drives the line-drawing puzzle across levels. The player draws lines through DrawLine and
 * LineCollider on lineManager. The start button stops drawing and releases the characters'
 * physics, and the current level reports success or a wrong fall through events. Success plays a
 * sound and starts a fade; when the fade screen becomes visible, the level counter advances and
 * the next level is shown, until asked exceeds toAsk. A wrong fall resets the level, clears the
 * lines and costs at most one life per start, and running out of lives ends the game.
 */
using System;
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Visual.FadeScreen;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using Random = UnityEngine.Random;

public class SquirrelPuzzleManager : MainGameScript {

    public AudioClip goodFX, badFX;

    public GameObject buttonStart;
    public GameObject buttonRestart;
    public GameObject lineManager;

    public ObjectSequence levels;

    public LifeHUD life;
    
    public int toAsk;
    [ReadOnly]
    public int asked;

    [ReadOnly]
    public int currentLevel;

    
    private DrawLine drawLine;
    private LineCollider lineCollider;

    private SquirrelPuzzleLevel levelCharacters;

    private FadeScreen fadeScreen;

    private bool canClick;


    private SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    void Start () {
        // The sound manager is reset before its instance is fetched and the effects are
        // registered.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        fadeScreen.FadeEvent += doFadeScreen;


        drawLine = lineManager.GetComponent<DrawLine>();
        lineCollider = lineManager.GetComponent<LineCollider>();

        buttonStart.AddComponent<MouseEventSystem>().MouseEvent += doStart;
        buttonRestart.AddComponent<MouseEventSystem>().MouseEvent += doRestart;

        // Shows the first level, so asked becomes 1 here.
        PutQuestion();

        canClick = true;
    }

    /// <summary>
    /// Limits life loss to one per start press: doStart sets it, and TakeLife clears it on the
    /// first loss.
    /// </summary>
    bool canTakeLife = true;
    void doStart(GameObject target, MouseEventType type) {
        if (type == MouseEventType.DOWN && canClick)
        {
            lineCollider.canPutCollider = false;

            drawLine.gameStart = true;
            drawLine.canDraw = false;
            canTakeLife = true;
            // The level is read from the current child on every start, so after a level change the
            // new level's events are the ones hooked.
            levelCharacters = levels.CurrentChild.GetComponent<SquirrelPuzzleLevel>();
            // Handlers are removed before they are added, so repeated starts keep one of each.
            levelCharacters.NextLevel -= LoadNextLevel;
            levelCharacters.NextLevel += LoadNextLevel;
            levelCharacters.WrongCharacterFall -= FallOut;
            levelCharacters.WrongCharacterFall += FallOut;
            // Clearing all constraints undoes the position freeze that ResetLevel applies.
            foreach (var character in levelCharacters.characters)
                character.CurrentChild.GetComponent<Rigidbody2D>().constraints= RigidbodyConstraints2D.None;
        }
    }

    /// <summary>
    /// Order matters: reset the characters, remove the lines, charge the life, then reopen drawing
    /// for a new attempt.
    /// </summary>
    private void FallOut(SquirrelPuzzleLevel obj)
    {
        levelCharacters.ResetLevel();
        ClearScreenOfLines();
        TakeLife();
        CanDraw();
    }

    private void TakeLife()
    {
        // No life is lost while a fade is shown or running, and only the first fall after a start
        // counts.
        if (fadeScreen.CurrentState == FadeState.INVISIBLE && canTakeLife)
        {
            sManager.Play(badFXClip);
            canTakeLife = false;
            // When the remaining lives reach zero, all input is shut off before die(0).
            if (life.decreaseLifes() <= 0)
            {
                canClick = false;
                drawLine.canDraw = false;
                lineCollider.canPutCollider = false;
                Debug.Log("End Game Bad");
                die(0);
            }
        }
    }

    private void LoadNextLevel(SquirrelPuzzleLevel obj)
    {
        // The state check keeps repeated NextLevel events during a fade from replaying the sound
        // or restarting the fade.
        if(fadeScreen.CurrentState == FadeState.INVISIBLE)
        {
            sManager.Play(goodFXClip);
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        // Only the VISIBLE stage of the fade advances the level; the later INVISIBLE stage does
        // nothing here.
        if(state == FadeState.VISIBLE)
        {
            Debug.Log("NEXT LEVEL EVENT");
            currentLevel++;
            ClearScreenOfLines();
            PutQuestion();
        }
    }

    void doRestart(GameObject target, MouseEventType type) {

        if (type == MouseEventType.DOWN && canClick) {
            CanDraw();
            levelCharacters = levels.CurrentChild.GetComponent<SquirrelPuzzleLevel>();
            levelCharacters.ResetLevel();
            Debug.Log("Restart");
            ClearScreenOfLines();
        }
    }

    /// <summary>
    /// Destroys every drawn line and edge collider, then clears both lists and the current stroke
    /// so the next stroke starts fresh.
    /// </summary>
    void ClearScreenOfLines() {
        foreach (GameObject go in drawLine.linesRendererList) {
            Destroy(go);
        }

        foreach (GameObject go in lineCollider.linesColliderList) {
            Destroy(go);
        }

        drawLine.linesRendererList.Clear();
        lineCollider.linesColliderList.Clear();
        drawLine.mousePoints.Clear();
    }

    void PutQuestion() {
        asked++;
        // asked counts the levels shown, including this one. With toAsk 3, the fourth call ends
        // the game through die(1).
        if(asked > toAsk)
        {
            levelCharacters.EndGame();
            Debug.Log("END GAME GOOD");
            die(1);
        }
        else
        {
            // currentLevel picks the child to show; doFadeScreen increments it before calling
            // here.
            levels.setCurrentChildIndex(currentLevel);
            levels.CurrentChild.gameObject.SetActive(true);

            CanDraw();
        }
    }

    /// <summary>
    /// Reopens drawing and collider creation, and clears gameStart so DrawLine accepts input again.
    /// </summary>
    void CanDraw() {
        drawLine.canDraw = true;
        lineCollider.canPutCollider = true;
        drawLine.gameStart = false;
    }
}
