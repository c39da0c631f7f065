/*
 * Per-level data: the starting counter and grid position, both changed by ElefantController during
 * play.
 */
using UnityEngine;
using EduUtils.GameUtil;

public class LevelIndexManager : MonoBehaviour {

    public int elephantNumberIndex;
    public  GridPoint currentPosition=new GridPoint(0,0);
}
