using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;
using Type = ElefantCell.CellType;

public static partial class Scenes
{
	/// <summary>
	/// Two 3x3 levels; cell Lv_x_y is level v, column x, row y (row 0 at the bottom). The elephant
	/// starts at x 0, y 0 with the shown number of steps; each move to a neighbour costs one, a plus
	/// or minus circle adds or takes its number. Level 0: plus 3 at 0_1, rock at 1_1, pool at 2_2,
	/// 2 steps. Level 1: minus 1 at 1_0, grass at 0_1, pool at 2_0, 3 steps.
	/// </summary>
	public static MainGameScript ElefantController()
	{
		MainCamera();
		var game = Add<ElefantController>("Elephant");
		Set(game, "poolFX", Clip("PoolFX"));
		Set(game, "circleFX", Clip("CircleFX"));
		Set(game, "badFX", Clip("BadFX"));
		game.lifeHUD = Lives();
		game.elefant = Seq("ElephantLook", 9, game.transform);
		game.elefantNumber = Seq("Number", 10, Obj("NumberBadge", game.transform, 0.5f, 0.31f).transform);
		game.Level = Add<ObjectSequence>("Levels");
		Level(game.Level, 2, (0, 1, Type.PLUS_CIRCLE, 3), (1, 1, Type.OBSTACALE_ROCK, 0), (2, 2, Type.POOL, 0));
		Level(game.Level, 3, (1, 0, Type.MINUS_CIRCLE, 1), (0, 1, Type.OBSTACLE_GRASS, 0), (2, 0, Type.POOL, 0));
		return game;
	}

	static void Level(ObjectSequence levels, int steps, params (int x, int y, Type type, int number)[] special)
	{
		int v = levels.transform.childCount;
		var level = Add<LevelIndexManager>("Level_" + v, levels.transform);
		level.elephantNumberIndex = steps;
		level.currentPosition = new GridPoint(0, 0);
		var grid = Add<ElefantGrid>("Grid_" + v, level.transform, -1.2f, -1.2f);
		grid.grid = new ElefantCellArray[3];
		for (int x = 0; x < 3; x++)
		{
			grid.grid[x] = new ElefantCellArray(3);
			for (int y = 0; y < 3; y++)
			{
				var cell = Add<ElefantCell>("L" + v + "_" + x + "_" + y, grid.transform, 1.2f * x, 1.2f * y);
				cell.gameObject.AddComponent<BoxCollider2D>();
				cell.cellSequnece = Add<ObjectSequence>("Look", cell.transform);
				Obj("Empty", cell.cellSequnece.transform);
				Seq("Obstacle", 2, cell.cellSequnece.transform);
				Seq("Minus", 10, cell.cellSequnece.transform);
				Seq("Plus", 10, cell.cellSequnece.transform);
				Obj("Pool", cell.cellSequnece.transform);
				cell.type = x + y == 0 ? Type.ELEFANT_SPAWN : Type.EMPTY;
				foreach (var s in special)
					if (s.x == x && s.y == y) { cell.type = s.type; cell.redCircleIndex = cell.greedCircleIndex = s.number; }
				grid.grid[x][y] = cell;
			}
		}
	}
}
