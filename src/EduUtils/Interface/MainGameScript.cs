using UnityEngine;

namespace EduUtils.Interface
{
	/// <summary>
	/// Base of every mini-game's main script. A game ends by its first call to die; the outcome is
	/// logged and kept in isOver and won.
	/// </summary>
	public class MainGameScript : MonoBehaviour
	{
		public bool isOver { get; private set; }

		public bool won { get; private set; }

		/// <summary>
		/// Ends the game as won or lost; once it has ended, later calls change nothing.
		/// </summary>
		public void die(bool won = true)
		{
			if (isOver)
			{
				return;
			}
			isOver = true;
			this.won = won;
			Debug.Log(name + ": game over, " + (won ? "won" : "lost"));
		}

		/// <summary>
		/// Ends the game; a non-zero result is a win.
		/// </summary>
		public void die(int result)
		{
			die(result != 0);
		}
	}
}
