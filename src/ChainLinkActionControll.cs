/*
 * Grabs the parrot when it enters this chain's trigger, pinning it to the last link with a hinge
 * joint and turning off its physics, and can slide the chain sideways. Every chain listens to the
 * same DragCutController.WasCut event. Only the chain whose chainCut flag the cut set reacts: it
 * releases what hangs from the last link, restores the parrot's physics and blocks a new catch for
 * 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;

public class ChainLinkActionControll : MonoBehaviour
{
    public DragCutController cutMain;

    public Transform Parrot;
    public Transform Link;
    public Transform lastChain;

    public float ChainMovetToX;
    public float moveDuration;

    /// <summary>
    /// When false, the trigger never catches the parrot.
    /// </summary>
    public bool canCatch = true;
    public bool canMove;

    public bool chainCut;
    public bool Catched;

    Rigidbody2D parrotRb;
    // Start is called before the first frame update
    void Start()
    {
        cutMain.WasCut += DoCutAction;

        transform.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += ParrotCatchEvent;
        
        parrotRb = Parrot.GetComponent<Rigidbody2D>();
    }

    void ParrotCatchEvent(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (!canCatch)
            return;

        // Catched stays true until IsCut resets it, so the parrot is caught at most once per hang.
        if (other.tag == "parrot" && !Catched)
        {
            Catched = true;

            DoParrotCatch();
        }
    }

    void DoParrotCatch()
    {
        transform.GetChild(0).gameObject.SetActive(true);

        Rigidbody2D lastChainRb = lastChain.GetComponent<Rigidbody2D>();
        HingeJoint2D joint = Parrot.gameObject.AddComponent<HingeJoint2D>();

        parrotRb.angularVelocity = 0;
        Parrot.SetParent(lastChain);
        Parrot.transform.localPosition = Vector3.zero;
        // Physics is turned off, so the parrot follows the link as a child.
        parrotRb.simulated = false;
        joint.connectedBody = lastChainRb;
        Link.gameObject.SetActive(true);

        if(canMove)
            transform.DOLocalMoveX(ChainMovetToX, moveDuration).SetDelay(0.5f).SetEase(Ease.Linear);
    }

    void DoCutAction()
    {
        // WasCut is raised for every subscribed chain; this flag, set by DragCutController on the
        // chain that was hit, makes only that one respond.
        if (!chainCut)
            return;

        chainCut = false;

        if (lastChain.transform.childCount != 0)
        {
            HingeJoint2D joint = lastChain.transform.GetChild(0).GetComponent<HingeJoint2D>();
            Destroy(joint);

            Transform part = lastChain.transform.GetChild(0);

            // A child named "papagal" is released into the scene root; any other child is kept
            // under this chain.
            if(part.name == "papagal")
            {
                part.SetParent(null);
            }
            else
            {
                part.SetParent(transform);
            }
        }

        parrotRb.simulated = true;
        parrotRb.velocity = Vector3.zero;
        // Stops any sideways move started when the parrot was caught.
        transform.DOKill();
        Link.gameObject.SetActive(false);

        StartCoroutine(IsCut());
    }

    IEnumerator IsCut()
    {
        // While Catched stays true for this half second, the falling parrot still inside the
        // trigger is not caught again.
        yield return new WaitForSeconds(0.5f);

        Catched = false;
    }
}
