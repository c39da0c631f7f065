/*
 * Serializable multi-dimensional array of cells, used as the storage type of ElefantGrid.
 */
using UnityEngine;
using EduUtils.Common;
using EduUtils.Visual;

[System.Serializable]
public class ElefantCellArray : MultiDimensionalArray<ElefantCell> {

    public ElefantCellArray(int size) : base(size) { }
}
