using EduUtils.GameUtil;
using UnityEngine;

public class ElefantGrid : GridRepGenereic<ElefantCell,ElefantCellArray> { }
