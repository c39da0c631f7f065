/*
 * Stats averages game time and failures, so 30 and 4 give 17. ToString pairs that value with the
 * object's name.
 */
using EduUtils.Common;
using UnityEngine;

public class PodiumStatistics : MonoBehaviour
{
    [ReadOnly]
    public float gameTime;
    [ReadOnly]
    public int failures;

    public float Stats
    {
        get
        {
            return (gameTime + failures)/2;
        }
    }

    public override string ToString()
    {
        return this.gameObject.name + " - " + Stats;
    }
}
