using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A bridge of five rows of two boards; each board shows a word of question group A (A0..A4) or
	/// B (B0..B4), one of each a row. The mouse asks one group; click a word of it on the row above
	/// the footprint (the first bridge starts on row 2). A word of the other group costs a life.
	/// </summary>
	public static MainGameScript BridgeWordsManager()
	{
		MainCamera();
		var game = Add<BridgeWordsManager>("Game");
		game.goodFX = Clip("GoodFX");
		game.badFX = Clip("BadFX");
		game.life = Lives();
		game.boardPozitions = new GameObject("BoardPositions").transform;
		game.boardPozitions.position = new Vector3(0, 10.85f);
		for (int i = 0; i < 10; i++)
		{
			var p = new GameObject("BoardPosition_" + i).transform;
			p.SetParent(game.boardPozitions, false);
			p.localPosition = new Vector3(i % 2 == 0 ? -1.5f : 1.5f, -4 + 2 * (i / 2));
		}
		game.boardPrefab = Prefab("Board").AddComponent<ObjectSequence>();
		game.boardPrefab.gameObject.AddComponent<BridgeBoardWords>();
		game.boardPrefab.gameObject.AddComponent<BoxCollider2D>();
		var groups = Add<ObjectSequence>("Words", game.boardPrefab.transform);
		foreach (var g in new[] { "A", "B" })
		{
			var group = Add<ObjectSequence>("Group" + g, groups.transform);
			for (int w = 0; w < 5; w++) Obj(g + w, group.transform);
		}
		game.questionGroup = Seq("Question", 2, null, 0, -4);
		game.mouse = Obj("Mouse", null, 0, -7).transform;
		game.mousePositions = new Transform[3];
		for (int i = 0; i < 3; i++) game.mousePositions[i] = Obj("MousePosition_" + i, null, i == 0 ? 10 : 0, i == 2 ? -5 : -7).transform;
		game.foot = Add<BridgeBoardFoot>("Foot");
		game.foot.footPrefab = Prefab("FootPrint").transform;
		game.toAsk = 2;
		return game;
	}
}
