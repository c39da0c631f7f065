/*
 * Rolls a letter ball across the screen: it moves in x from spawnPosX to exitPosY while turning to
 * -180 and back, then restarts with no delay, looping until its tweens are killed.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class SpiderLetterBall : MonoBehaviour
{
    public ObjectSequence ballSequence;
    public ObjectSequence letter;

    public float spawnPosX;
    public float exitPosY;
    public float duration;
    [ReadOnly] public float delay;

    public Tweener tweenMove;
    public Tweener tweenRotation;

    public void MoveBall(float delay)
    {
        gameObject.transform.position = new Vector3(spawnPosX, -4.535573f);

        tweenRotation = gameObject.transform.DOLocalRotate(new Vector3(0, 0, -180f), duration / 2, RotateMode.Fast)
            .SetEase(Ease.Linear)
            .SetDelay(delay)
            .OnComplete(() =>
            {
                // The second half-turn replaces tweenRotation, so killing tweenRotation stops
                // whichever half is running; the two halves together last duration, matching the
                // move.
                tweenRotation = gameObject.transform.DOLocalRotate(Vector3.zero, duration / 2, RotateMode.Fast)
                .SetEase(Ease.Linear);
            }
            );

        tweenMove = gameObject.transform.DOMoveX(exitPosY, duration).SetEase(Ease.Linear)
            .SetDelay(delay)
            .OnComplete(() =>
            {
                this.delay = 0;
                MoveBall(this.delay);
            }
            );
    }

}
