using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Counts the player's lives; its child objects are the life icons.
	/// </summary>
	public class LifeHUD : MonoBehaviour
	{
		public int lifes = 3;

		/// <summary>
		/// Takes one life, hides the last icon still shown and returns the lives left.
		/// </summary>
		public int decreaseLifes()
		{
			if (lifes > 0)
			{
				lifes--;
			}
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				GameObject icon = transform.GetChild(i).gameObject;
				if (icon.activeSelf)
				{
					icon.SetActive(false);
					break;
				}
			}
			return lifes;
		}
	}
}
