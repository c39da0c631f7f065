/*
 * Toggles a fan on each click: odd clicks restart its child rotation tween and enable the effector
 * object, and even clicks pause the tween, disable the effector and reset the counter to 0.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;

public class FanEventController : MonoBehaviour
{
    public Transform Effector;

    private int fanClickCount;
    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.AddComponent<MouseEventSystem>().MouseEvent += FanClickEvent;
    }

    void FanClickEvent(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            DOTweenAnimation rotator = target.GetComponentInChildren<DOTweenAnimation>();
            fanClickCount++;

            // The counter only ever holds 0 or 1 between clicks, so this alternates on and off.
            if (fanClickCount == 1)
            {
                rotator.DORestart();
                Effector.gameObject.SetActive(true);
            }
            else
            {
                fanClickCount = 0;
                rotator.DOPause();
                Effector.gameObject.SetActive(false);
            }

            
        }
    }
}
