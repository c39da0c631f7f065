/*
 * Moves the object endlessly between x = -11 and 11 with linear tweens lasting a random 10 to 16
 * s, starting at a random edge. The sprite flips when heading right. FixedUpdate spins the
 * rigidbody by revSpeed degrees per second: up while heading left, down while heading right.
 */
using DG.Tweening;
using UnityEngine;

public class HedgehogSpawner : MonoBehaviour
{
    private int initPosition;
    private Rigidbody2D rb;
    private UnityEngine.Events.UnityAction Hit;
    private Vector3 moveTo = Vector3.zero;
    public float revSpeed = 50f, moveDuration;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // The integer Random.Range excludes its maximum, so this is 0 or 1.
        initPosition = Random.Range(0, 2);
        transform.position = new Vector3(initPosition == 0 ? -11.0f : 11.0f, transform.position.y);
        StartMove();
    }

    private void StartMove()
    {
        moveDuration = Random.Range(10f, 16f);
        // The target is always the opposite edge. For example, from x -11 the target is 11, so
        // flipX is true.
        moveTo = transform.position.x < 0 ? new Vector3(11, transform.position.y) : new Vector3(-11, transform.position.y);
        transform.GetComponent<SpriteRenderer>().flipX = moveTo.x >= 0;
        // Calling StartMove on completion chains the next crossing with a new random duration.
        transform.DOMove(moveTo, moveDuration).SetEase(Ease.Linear).OnComplete(StartMove);
    }

    private void FixedUpdate()
    {
        if (moveTo.x <= (-11))
        {
            // Time.deltaTime returns the fixed step inside FixedUpdate.
            rb.MoveRotation(rb.rotation + revSpeed * Time.deltaTime);
        }
        if (moveTo.x >= 11)
        {
            rb.MoveRotation(rb.rotation - revSpeed * Time.deltaTime);
        }
    }
}
