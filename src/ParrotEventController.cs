/*
 * Drives the parrot's reactions through two event components: collisions bounce it off boards or
 * kill it on obstacles, and triggers collect stars, set checkpoints or finish the level. A death
 * plays an explosion whose end asks the main script to rebuild the level. That raises DoResset,
 * which brings ParrotResset back in, unhooks the parrot from any chain and returns it to the last
 * checkpoint. isKilled blocks every collision and trigger between death and reset.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;

public class ParrotEventController : MonoBehaviour
{
    public event UnityEngine.Events.UnityAction EndGameEvent;
    public HappyParrotMainScript main;
    public ParticleSystemCleaner starsFX;

    Vector3 parrotStartPosition;

    Rigidbody2D parrotRb;
    public float thrustForce;

    public bool isKilled;
    // Start is called before the first frame update
    void Start()
    {
        // Two separate ColliderEventSystem components are added, one serving solid collisions and
        // one serving triggers.
        gameObject.AddComponent<ColliderEventSystem>().ColliderEntered += ColliderEnterAction;
        gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += StarCollectEvent;
        parrotStartPosition = transform.position;
        parrotRb = GetComponent<Rigidbody2D>();

        main.DoResset += ParrotResset;
    }

    void StarCollectEvent(ColliderEventSystem eventTarget ,Collider2D other)
    {
        if (isKilled)
            return;

        if(other.tag == "star")
        {
            Instantiate(starsFX, other.transform.position, Quaternion.identity);
            main.sManager.Play(main.starFXClip);
            Destroy(other.gameObject);
        }

        if(other.tag == "reset")
        {
            // A "reset" trigger works as a checkpoint: later deaths respawn the parrot here
            // instead of at its first position.
            parrotStartPosition = other.transform.position;
        }

        if (other.tag == "Finish")
        {
            Destroy(other.gameObject);
            main.sManager.Play(main.starFXClip);
            // The game ends only when the finish particles are done, which raises EndGameEvent;
            // all tweens are stopped and reloading is disabled first.
            Instantiate(starsFX, other.transform.position, Quaternion.identity).ParticleSystemDone += GameDone;
            DOTween.KillAll();
            main.canClick = false;
        }
    }

    void TakeLifeEvent(ParticleSystemEvent target)
    {
        main.ShowLevel();
    }

    void GameDone(ParticleSystemEvent target)
    {
        if (EndGameEvent != null)
            EndGameEvent();
    }

    void ParrotResset()
    {
        transform.SetParent(null);
        // Undoes a chain catch: the parrot leaves the link and loses its hinge joint.
        Destroy(transform.GetComponent<HingeJoint2D>());

        transform.position = parrotStartPosition;
        transform.GetComponent<Rigidbody2D>().simulated = true;
       
        parrotRb.velocity = Vector3.zero;
        parrotRb.angularVelocity = 0;
        transform.rotation = Quaternion.identity;

        GetComponent<SpriteRenderer>().color = Color.white;
        isKilled = false;
        
    }

    void ColliderEnterAction(ColliderEventSystem eventTarget ,Collider2D other)
    {
        if (isKilled)
            return;

        if (other.tag == "board")
        {
            main.sManager.Play(main.boardFXClip);
            Transform sBoard = other.transform.GetChild(0);

            sBoard.DOScaleY(0.5f, 0.1f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                sBoard.DOScaleY(1f, 0.1f).SetEase(Ease.Linear); 
            });

            // The upward push is thrustForce scaled by 100, e.g. thrustForce 5 adds a force of 500
            // along up.
            parrotRb.AddForce(Vector3.up * (thrustForce * 100));
        }

        if (other.tag == "obstacle")
        {
            DOTween.KillAll();
            main.sManager.Play(main.badFXClip);

            isKilled = true;
            // The parrot is hidden by making it fully transparent rather than deactivated;
            // ParrotResset restores the white color.
            GetComponent<SpriteRenderer>().color = Color.clear;
            Instantiate(main.explodeFX, other.transform.position, Quaternion.identity).ParticleSystemDone += TakeLifeEvent;
        }
    }
}
