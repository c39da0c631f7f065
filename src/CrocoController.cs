/*
 * Drives the crocodile character. A trigger listener sorts whatever it touches by tag, raises
 * hitAction with that category, disables clouds it hits and destroys food it eats. A looping
 * coroutine flaps the two wings in opposite directions. A cloud hit runs a timed flashing sequence
 * that pauses the flapping through the shared stop flag and then restores it.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class CrocoController : MonoBehaviour {

    public ObjectSequence CrocoHead;
    public Transform[] Body;
    public Transform ElectrocutedBody;
    public Transform[] Wings;
    public float wingsAnimDuration;
    /// <summary>
    /// While true, the wing loop keeps waiting but issues no new rotations; both the electrocution
    /// sequence and the game set it.
    /// </summary>
    public bool stop = false;

    public enum Type {

        BIRD = 0, CLOUD = 1, FOOD = 2

    }

    /// <summary>
    /// The order must match the Type values, because the index of a tag in this array is cast
    /// straight to Type.
    /// </summary>
    private string[] targetNames = {"bird", "cloud", "food"};

    public event UnityEngine.Events.UnityAction<Transform, Type> hitAction;

	private void Start () {

        CrocoHead.setCurrentChildIndex(1);
        gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += CrocoHitEvent;

        StartCoroutine(CrocoWingsAnim());

    }

    private void CrocoHitEvent(ColliderEventSystem eventTarget, Collider2D other) {

        // A tag outside the array gives IndexOf -1, which matches none of the three Type members,
        // yet it is still passed to hitAction.
        Type type = (Type) System.Array.IndexOf(targetNames, other.tag);

        if (hitAction != null)
            hitAction(transform, type);

        if(type == Type.CLOUD) {

            // Disabling the collider keeps the same cloud from triggering again while it passes
            // through.
            other.enabled = false;

            StartCoroutine(ElectrocutedAnim());

        }

        if(type == Type.FOOD)
            Destroy(other.gameObject);

    }

    private IEnumerator CrocoWingsAnim() {

        float angle = 20;
        int loop = 0;

        while(true) {

            if(!stop) {

                Wings[0].DORotate(new Vector3(0, 0, loop % 2 == 0 ? angle : -angle), wingsAnimDuration).SetEase(Ease.Linear);
                Wings[1].DORotate(new Vector3(0, 0, loop % 2 == 0 ? -angle : angle), wingsAnimDuration).SetEase(Ease.Linear);
                loop++;
            
            }

            yield return new WaitForSeconds(wingsAnimDuration);

        }
    }

    private IEnumerator ElectrocutedAnim() {

        ElectrocutedBody.gameObject.SetActive(true);

        for(int i = 0; i < Wings.Length; i++) {
            Wings[i].DOKill();
            Wings[i].rotation = Quaternion.identity;

        }

        stop = true;

        // Five cycles of 0.3 s plus the final 0.1 s make the sequence last about 1.6 s.
        for(int i = 0; i < 5; i++) {

            for(int j = 0; j < Body.Length; j++) {
                Body[j].gameObject.SetActive(true);
            }

            CrocoHead.setCurrentChildIndex(3);

            yield return new WaitForSeconds(0.15f);

            CrocoHead.setCurrentChildIndex(4);

            for(int j = 0; j < Body.Length; j++) {
                Body[j].gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(0.15f);

        }

        yield return new WaitForSeconds(0.1f);

        CrocoHead.setCurrentChildIndex(1);

        for(int j = 0; j < Body.Length; j++) {
            Body[j].gameObject.SetActive(false);
        }

        for(int i = 0; i < Wings.Length; i++)
            Wings[i].DORewind();

        stop = false;

        ElectrocutedBody.gameObject.SetActive(false);
    }
}
