using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Shows one of its direct children at a time and hides the others. The children are read
	/// from the transform on every call, so prefabs and their clones work before Awake has run.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		[SerializeField]
		private int currentChildIndex;

		/// <summary>
		/// The direct child game objects, in transform order.
		/// </summary>
		public GameObject[] children
		{
			get
			{
				GameObject[] result = new GameObject[transform.childCount];
				for (int i = 0; i < result.Length; i++)
				{
					result[i] = transform.GetChild(i).gameObject;
				}
				return result;
			}
		}

		/// <summary>
		/// Index of the child shown. Setting it shows that child and hides the others.
		/// </summary>
		public int CurrentChildIndex
		{
			get { return currentChildIndex; }
			set { setCurrentChildIndex(value); }
		}

		/// <summary>
		/// The child shown, or null when the index is outside the children.
		/// </summary>
		public GameObject CurrentChild
		{
			get
			{
				if (currentChildIndex < 0 || currentChildIndex >= transform.childCount)
				{
					return null;
				}
				return transform.GetChild(currentChildIndex).gameObject;
			}
		}

		/// <summary>
		/// For each child, its first component that is not its Transform (null when it has none).
		/// </summary>
		public Component[] SavedComponents
		{
			get
			{
				GameObject[] all = children;
				Component[] result = new Component[all.Length];
				for (int i = 0; i < all.Length; i++)
				{
					result[i] = firstComponent(all[i]);
				}
				return result;
			}
		}

		protected virtual void Awake()
		{
			setCurrentChildIndex(currentChildIndex);
		}

		/// <summary>
		/// Shows the child at index and hides the others; an index outside the children hides them all.
		/// </summary>
		public void setCurrentChildIndex(int index)
		{
			currentChildIndex = index;
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(i == index);
			}
		}

		public void setCurrentChildIndex(uint index)
		{
			setCurrentChildIndex((int)index);
		}

		/// <summary>
		/// Shows a child picked at random.
		/// </summary>
		public void setRandomCurrentChildIndex()
		{
			setCurrentChildIndex(Random.Range(0, transform.childCount));
		}

		/// <summary>
		/// The current child's component of type T, or null.
		/// </summary>
		public T GetCurrentSavedComponent<T>() where T : Component
		{
			GameObject child = CurrentChild;
			return child == null ? null : child.GetComponent<T>();
		}

		/// <summary>
		/// The component of type T on the child at index.
		/// </summary>
		public T GetSavedComponentAt<T>(int index) where T : Component
		{
			return transform.GetChild(index).GetComponent<T>();
		}

		private static Component firstComponent(GameObject child)
		{
			foreach (Component c in child.GetComponents<Component>())
			{
				if (!(c is Transform))
				{
					return c;
				}
			}
			return null;
		}
	}
}
