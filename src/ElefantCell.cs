/*
 * Keeps a grid cell's picture in step with its type field, and runs in the editor as well as in
 * play. Update compares type with the last value it applied. Only when they differ does it pick a
 * child of cellSequnece, and for obstacles and circles also a child of that child's own
 * ObjectSequence. collected is set by ElefantController when a circle is taken and cleared when a
 * level is shown.
 */
using UnityEngine;
using EduUtils.Visual;

[ExecuteInEditMode]
public class ElefantCell : MonoBehaviour
{
    public ObjectSequence cellSequnece;
    /// <summary>
    /// These pick the shown child of the minus or plus circle sequence, and ElefantController reads
    /// that child index as the amount to subtract or add.
    /// </summary>
    public int redCircleIndex, greedCircleIndex;
    public bool collected;
    public enum CellType
    {
        EMPTY,
        OBSTACLE_GRASS,
        OBSTACALE_ROCK,
        MINUS_CIRCLE,
        PLUS_CIRCLE,
        POOL,
        ELEFANT_SPAWN,
    }
    public CellType type;
    /// <summary>
    /// oldType starts at the enum default EMPTY, so a cell whose type is EMPTY is not switched by
    /// Update until its type changes.
    /// </summary>
    private CellType oldType;

    private void Update()
    {
        if(oldType!= type)
        {
            oldType = type;
            switch (type)
            {
                case CellType.EMPTY:
                case CellType.ELEFANT_SPAWN:
                    cellSequnece.setCurrentChildIndex(0);
                    break;
                case CellType.OBSTACLE_GRASS:
                    cellSequnece.setCurrentChildIndex(1);
                    // Grass and rock share child 1 and differ only in the nested child: 1 for
                    // grass, 0 for rock.
                    cellSequnece.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
                    break;
                case CellType.OBSTACALE_ROCK:
                    cellSequnece.setCurrentChildIndex(1);
                    cellSequnece.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
                    break;
                case CellType.MINUS_CIRCLE:
                    cellSequnece.setCurrentChildIndex(2);
                    cellSequnece.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(redCircleIndex);
                    break;
                case CellType.PLUS_CIRCLE:
                    cellSequnece.setCurrentChildIndex(3);
                    cellSequnece.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(greedCircleIndex);
                    break;
                case CellType.POOL:
                    cellSequnece.setCurrentChildIndex(4);
                    break;
            }
        }
    }
}
