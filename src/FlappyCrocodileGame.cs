/*
 * Runs one round of the flappy crocodile game. A bar indicator tweens toward a target point, and
 * reaching it ends the round through die(1). Every crocodile collision arrives through hitAction.
 * Food plays a reward effect and sound; any other hit costs a life, spawns an effect attached to
 * the crocodile and plays the bad sound. Losing the last life kills all tweens, detaches the
 * handler and ends the round through die(0).
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FlappyCrocodileGame : MainGameScript {

    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHUD;

    private Randomizer objectRandom;

    public ObjectSequence[] SkyObjects;
    public Transform barIndicator;
    public float indicatorMoveDuration;
    public Transform point;

    public BirdSpawner bird;
    public CrocoController croco;

    public ParticleSystemCleaner starsFX;
    public ParticleSystemCleaner bzzFx;
    public ParticleSystemCleaner poofFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    private void Start() {

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Every sky object is set from indices drawn over the first object's children, so all of
        // them share that index range.
        objectRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(SkyObjects[0].children, false);

        croco.hitAction += hitEventType;

        barIndicator.transform.DOLocalMoveY(point.position.y, indicatorMoveDuration).SetEase(Ease.Linear).OnComplete(StopGame);

        SetSkyObjects();

    }

    private void StopGame() {

        DOTween.KillAll();

        Debug.Log("END GAME GOOD!");

        croco.stop = true;
        bird.stop = true;

        die(1);

    }

    private void hitEventType(Transform croco, CrocoController.Type type) {

        if(type == CrocoController.Type.FOOD) {
            foodDone(croco);

            return;
        }

        TakeLife();

        // Cloud hits get bzzFx, while bird hits and unmapped tags get poofFX; parenting makes the
        // effect follow the crocodile.
        ParticleSystemCleaner temp = Instantiate(type == CrocoController.Type.CLOUD ? bzzFx : poofFX, croco.position, Quaternion.identity);
        temp.transform.SetParent(croco);

        sManager.Play(badFXClip);

    }

    private void TakeLife() {

        if(lifeHUD.decreaseLifes() <= 0) {

            // Killing all tweens also stops the bar indicator, so StopGame's completion callback
            // cannot end the game a second time.
            DOTween.KillAll();

            croco.hitAction -= hitEventType;
            croco.stop = true;
            bird.stop = true;

            Debug.Log("End Game Bad");

            die(0);

        }

    }

    private void foodDone(Transform target) {

        Debug.Log("Good!");
        Instantiate(starsFX, target.position, Quaternion.identity);

        sManager.Play(goodFXClip);

    }

    private void SetSkyObjects() {

        for(int i = 0; i < SkyObjects.Length; i++)
            SkyObjects[i].setCurrentChildIndex(objectRandom.getRandom(false));

    }
}
