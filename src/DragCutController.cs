/*
 * Turns a mouse press-and-release into a short-lived cut line from the press point to the release
 * point in world space. The spawned object gets a line renderer and a matching edge collider. When
 * its trigger touches a trigger collider named "Chain", it marks that chain as cut and raises
 * WasCut for every listener.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;

public class DragCutController : MonoBehaviour
{
    [SerializeField] private GameObject cut;
    [SerializeField] private float cutDestroyTime;
    public event UnityEngine.Events.UnityAction WasCut;

    public bool dragging;
    private Vector2 swipeStart;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
            // Stored in world space so the line and collider can be built directly from it.
            swipeStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0) && dragging)
        {
            // A release only creates a cut when a press was seen first.
            createCut();
        }
    }
    private void createCut()
    {
        dragging = false;

        Vector2 swipeEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        GameObject cutsObj = Instantiate(cut, swipeStart, Quaternion.identity);
        cutsObj.GetComponent<LineRenderer>().SetPosition(0, swipeStart);
        cutsObj.GetComponent<LineRenderer>().SetPosition(1, swipeEnd);

        // Edge points are relative to the spawned object, which sits at swipeStart, e.g. a swipe
        // from (1,2) to (4,6) gives points (0,0) and (3,4).
        Vector2[] edgePoints = new Vector2[2];
        edgePoints[0] = Vector2.zero;
        edgePoints[1] = swipeEnd - swipeStart;

        cutsObj.GetComponent<EdgeCollider2D>().points = edgePoints;
        Destroy(cutsObj.gameObject, cutDestroyTime);

        cutsObj.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += CutChain;
    }

    void CutChain(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Only trigger colliders named "Chain" count; anything else the line touches is ignored.
        if (!other.isTrigger || other.name != "Chain")
            return;

        ChainLinkActionControll chain = other.GetComponent<ChainLinkActionControll>();
        chain.chainCut = true;

        if (WasCut != null)
            WasCut();
    }
}
