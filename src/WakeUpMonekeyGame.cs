/*
 * Steps through cannon levels. Each level prefab is instantiated, and its cannon's HitDone
 * advances the index and starts a fade. While the fade screen is fully shown, the next level is
 * swapped in, and clicks reopen once it clears. A fade event after the last level ends the game
 * with die(1). The reload button rebuilds the current level.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual.FadeScreen;
using EduUtils.Events;

public class WakeUpMonekeyGame : MainGameScript 
{
    public AudioClip goodFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;

    public Transform[] Levels;
    private Transform curLevel;
    private CannonController cannon;

    public Transform ReloadBtn;
    private FadeScreen FScreen;

    public bool canClick = true;

    public int currentLevelIndex;

	// Use this for initialization
	void Start () 
    {
        SoundManager.reset ();
        this.sManager = SoundManager.getInstance ();
        this.goodFXClip = sManager.addSound (goodFX, "SFX");
        ReloadBtn.gameObject.AddComponent<MouseEventSystem> ().MouseEvent += ReloadLevel;
        this.FScreen = FadeScreen.CreateFadeScreen (FadeState.INVISIBLE, "foreground9");
        FScreen.FadeEvent += FScreenEvent;
        ShowLevel ();
	}

    private void FScreenEvent(FadeScreen target, FadeState state)
    {
        // Checked on any fade state. The cannon here belongs to the last level, so its shooting
        // and reloading stop as well.
        if (currentLevelIndex >= Levels.Length) 
        {
            this.canClick = false;
            Debug.Log ("END GAME GOOD!");
            this.cannon.canReload = false;
            this.cannon.canShoot = false;
            die (1);
            return;
        }
        else if (state == FadeState.VISIBLE) 
        {
            ShowLevel ();
        }

        if (state == FadeState.INVISIBLE)
        {
            this.canClick = true; 
        }
    }

    void ReloadLevel(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && this.canClick) 
        {
            GameObject nut = GameObject.Find ("nuca");
            if (nut != null) 
            {
                Destroy (nut);
            }
            ShowLevel ();
        }
    }

    void ShowLevel()
    {
        if (this.curLevel != null)
            Destroy(curLevel.gameObject);
        // A launched nut has no parent, so destroying the level would leave it behind; it is found
        // by name and destroyed separately.
        GameObject nut = GameObject.Find ("nuca");
        if (nut != null) 
        {
            Destroy (nut);
        }
        // The fresh cannon subscribes Next; the previous cannon goes away with the destroyed level
        // instance.
        curLevel = Instantiate (Levels [currentLevelIndex], Vector3.zero, Quaternion.identity);
        cannon = curLevel.GetComponentInChildren<CannonController> ();
        cannon.HitDone += Next;
    }

    void Next()
    {
        this.sManager.Play (this.goodFXClip);
        this.canClick = false;
        this.currentLevelIndex++;
        FScreen.FadeInOut (0.7f, 0.5f);
    }
}
