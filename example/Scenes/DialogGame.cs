/*
 * Builds the dialog scene: the speaker's three-line sequence in a bubble at the top, and three
 * clickable reply bubbles at x -5, 0 and 5 along the bottom.
 */
using EduUtils.Interface;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The speaker's Line above three bubbles Reply_0..2; each shows one of three replies, reply 2 is wrong.</summary>
	public static MainGameScript DialogGame()
	{
		MainCamera();
		var game = Add<DialogGame>("Game");
		// Lives and the two clips go in through Set by field name instead of direct assignment.
		Set(game, "life", Lives());
		Set(game, "goodFX", Clip("GoodFX"));
		Set(game, "badFX", Clip("BadFX"));
		game.MaiaSentence = Seq("Line", 3, Obj("LineBubble", null, 0, 8).transform);
		game.TarzanSentences = new ObjectSequence[3];
		for (int i = 0; i < 3; i++)
		{
			var bubble = Add<ObjectSequence>("Reply_" + i, Obj("ReplyBubble_" + i, null, -5 + 5 * i, -8).transform);
			bubble.gameObject.AddComponent<BoxCollider2D>();
			// Each reply bubble holds three sequences of three replies, named Reply_i_line.
			for (int line = 0; line < 3; line++) Seq("Reply_" + i + "_" + line, 3, bubble.transform);
			game.TarzanSentences[i] = bubble;
		}
		// The pos array is given three values: -1, -2 and -3.
		game.pos = new float[] { -1, -2, -3 };
		return game;
	}
}
