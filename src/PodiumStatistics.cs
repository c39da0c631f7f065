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
            // Averages time and failure count with equal weight. For example 30 s and 4 failures
            // give 17.
            float _temStats = (gameTime + failures)/2;
            return _temStats;
        }
    }

    public override string ToString()
    {
        return this.gameObject.name + " - " + Stats;
    }
}
