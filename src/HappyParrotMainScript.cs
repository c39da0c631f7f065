/*
 * Sets up the parrot level: it registers the shared sound clips other scripts play through
 * sManager, and it rebuilds the level by cloning OriginalLevel. ShowLevel destroys any previous
 * clone before making a new one, then raises DoResset so listeners such as the parrot can put
 * themselves back. The reload button calls ShowLevel again unless canClick was cleared. The
 * parrot's EndGameEvent ends the game as won.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;

public class HappyParrotMainScript : MainGameScript
{
    public event UnityEngine.Events.UnityAction DoResset;
    [SerializeField] private AudioClip bombFX;
    [SerializeField] private AudioClip boardFX;
    [SerializeField] private AudioClip starFX;
    [SerializeField] private AudioClip badFX;
    [SerializeField] private AudioClip clickFX;

    public Transform ReloadButton;
    public ParrotEventController parrot;
    public ParticleSystemCleaner explodeFX;

    public Transform OriginalLevel;
    Transform CloneLevel;

    [HideInInspector]
    public SoundManager sManager;

    [HideInInspector]
    public SoundClip bombFXClip, boardFXClip, starFXClip, badFXClip, clickFXClip;

    public bool canClick = true;


    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bombFXClip = sManager.addSound(bombFX);
        boardFXClip = sManager.addSound(boardFX);
        starFXClip = sManager.addSound(starFX);
        badFXClip = sManager.addSound(badFX);
        clickFXClip = sManager.addSound(clickFX);

        ReloadButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += RessetMap;
        parrot.EndGameEvent += DoEndGame;

        ShowLevel();
        // The parrot appears half a second after the level and only then gets a dynamic body, so
        // it starts falling.
        Invoke("ShowParrot", 0.5f);
    }


    public void ShowLevel()
    {
        // Only one clone exists at a time; the old one is destroyed before the new copy is made.
        if (CloneLevel != null)
            Destroy(CloneLevel.gameObject);

        CloneLevel = Instantiate(OriginalLevel, Vector3.zero, Quaternion.identity);
        CloneLevel.gameObject.SetActive(true);

        if(DoResset != null)
            DoResset();
    }

    void ShowParrot()
    {
        parrot.gameObject.SetActive(true);
        parrot.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    void DoEndGame()
    {
        Debug.Log("END GAME GOOD!");

        die(true);
    }

    void RessetMap(GameObject target, EduUtils.Events.MouseEventType type)
    {
        // canClick is cleared once the finish is reached, which stops the level from being rebuilt
        // during the ending.
        if(type == MouseEventType.CLICK && canClick)
        {
            sManager.StopAll();

            ShowLevel();
        }
    }
}
