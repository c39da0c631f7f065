/*
 * Aims the cannon at the mouse and cycles a power bar up and down. A click fires the nut by
 * handing it to Geom.launchObj with a force taken from the bar. Once fired, the nut stays detached
 * until it enters a trigger or is clicked, and both paths call ReloadCurrentLevel to reparent it,
 * freeze its physics and restart the bar. A trigger tagged monkey also blocks reloading and raises
 * HitDone.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;

public class CannonController : MonoBehaviour 
{
    public Transform Nut;
    public Transform cannonPoint;
    public Transform LaunchTarget;
    public Transform barIndicator;
    public float maxTop;
    public float minBottom;
    private Rigidbody2D nutRb;

    [ReadOnly]
    public float forceVelocity;

    public float maxForce;
    public float minForce;
    public bool canShoot = true;
    public bool canReload = true;
    public float thrustIndex = 2000f;

    // Use this for initialization
    void Start() 
    {
        this.nutRb = Nut.GetComponent<Rigidbody2D> ();
        Nut.gameObject.AddComponent<ColliderEventSystem> ().TriggerEntered += NutResset;
        Nut.gameObject.AddComponent<MouseEventSystem> ().MouseEvent += ReloadNut;
        this.canReload = true;
        BarMotion ();
    }

    void ReloadNut(GameObject target, MouseEventType type)
    {
        // Only a detached nut can be reset by clicking, so a click on the loaded nut does nothing.
        if(type == MouseEventType.CLICK && this.canReload && this.Nut.parent == null)
        {
            ReloadCurrentLevel ();
        }
    }

    /// <summary>
    /// Runs a three-second cycle: the bar scales from 0 to 1 over 1.5 s, back to 0 over the next
    /// 1.5 s, then restarts itself from OnComplete. DOKill first drops any running cycle, so a
    /// restart does not stack a second one.
    /// </summary>
    void BarMotion()
    {
        barIndicator.DOKill ();
        barIndicator.localScale = new Vector3 (1f, 0f, 1f);
        barIndicator.DOScaleY (1f, 1.5f).SetEase (Ease.Linear);
        barIndicator.DOScaleY (0f, 1.5f).SetDelay (1.5f).SetEase(Ease.Linear).OnComplete (BarMotion);
    }

    public void ReloadCurrentLevel()
    {
        this.Nut.SetParent (this.transform);
        this.Nut.localPosition = this.cannonPoint.localPosition;
        this.nutRb.simulated = false;
        this.Nut.transform.localScale = Vector3.one;
        this.nutRb.velocity = Vector3.zero;
        this.nutRb.angularVelocity = 0;
        this.Nut.transform.rotation = Quaternion.identity;
        this.canShoot = true;
        BarMotion ();
    }

    private void NutResset(ColliderEventSystem eventTarget, Collider2D other)
    {
        ReloadCurrentLevel ();
        if (other.tag == "monkey") 
        {
            ObjectSequence os = other.transform.GetChild(0).GetComponent<ObjectSequence>();
            os.setCurrentChildIndex (2);
            this.canReload = false;
            if (this.HitDone != null)
                this.HitDone ();
        }  
    }

    public event UnityEngine.Events.UnityAction HitDone;  

    // Update is called once per frame
    void Update () 
    {
        var cannonOnScreen = Camera.main.WorldToScreenPoint(transform.position);
        var mouseOffset = ((Vector2)Input.mousePosition - (Vector2)cannonOnScreen);
        var cannonAngle = Mathf.Atan2 (mouseOffset.y, mouseOffset.x) * Mathf.Rad2Deg;
        // Power follows the bar every frame. For example, a bar scale of 0.5 with thrustIndex 2000
        // gives 1000 before clamping.
        forceVelocity = barIndicator.localScale.y * thrustIndex; 
    
        // Atan2 gives degrees in -180..180. Outside [minBottom, maxTop] the cannon keeps its last
        // rotation and clicks don't fire.
        if(cannonAngle >= minBottom && cannonAngle <= maxTop)
        {
            transform.rotation = Quaternion.AngleAxis(cannonAngle, Vector3.forward);
            if (Input.GetMouseButtonDown (0) && canShoot) 
            {
                LaunchNut ();
            }
        }
    }

    private void LaunchNut()
    {
        // Cleared before the 0.2 s recoil so further clicks can't start a second launch.
        // forceVelocity is read when the recoil ends, so the launch uses the bar's value at that
        // moment, not at the click.
        canShoot = false;
        transform.DOScaleX (0.8f, 0.1f).SetEase (Ease.Linear);
        transform.DOScaleX (1f, 0.1f).SetEase (Ease.Linear).SetDelay (0.1f).OnComplete (() => 
            {
                Nut.SetParent (null);
                nutRb.simulated = true;
                if (forceVelocity < minForce) 
                {
                    forceVelocity = minForce;
                }

                if (forceVelocity > maxForce)
                {
                    forceVelocity = maxForce;
                }
                barIndicator.DOKill ();
                Geom.launchObj (Nut.gameObject, cannonPoint.position, LaunchTarget.position, forceVelocity);
            });
    }
}
