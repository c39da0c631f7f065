/*
 * Switches a button's sprite to its second child when it is clicked. Without doors, it tweens a
 * platform to a set height. With doors, it hides every door and plays the shared click sound from
 * the main script, but only the first time, while the first door is still active.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;

public class ButtonsActionController : MonoBehaviour
{
    public HappyParrotMainScript main;
    public Transform[] IronDors;
    public Transform platform;
    public float platformMoveToIndex;
    public float moveDuration;
    public bool hasDoors = true;

    ObjectSequence OnOffSequence;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += ClickButtonEvent;

        OnOffSequence = GetComponent<ObjectSequence>();
    }

    void ClickButtonEvent(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            OnOffSequence.setCurrentChildIndex(1);

            if (!hasDoors)
            {
                MovePlatform();
                return;
            }

            // The first door stands for the whole set: once it is hidden, later clicks neither
            // hide again nor replay the sound.
            if (!IronDors[0].gameObject.activeSelf)
                return;

            foreach (var door in IronDors)
            {
                door.gameObject.SetActive(false);
            }

            main.sManager.Play(main.clickFXClip);
        }
    }

    void MovePlatform()
    {
        platform.DOMoveY(platformMoveToIndex, moveDuration).SetEase(Ease.Linear);
    }
}
