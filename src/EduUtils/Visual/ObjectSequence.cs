using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Shows one of its objects at a time and hides the others. Its objects are the ones listed on
	/// it in the scene, or, when none are listed, its direct children, read from the transform on
	/// every call, so prefabs and their clones work before Awake has run.
	/// </summary>
	public class ObjectSequence : MonoBehaviour
	{
		[SerializeField]
		private int currentChildIndex;

		/// <summary>
		/// The objects of the sequence as listed in the scene; children not listed are left as they are.
		/// </summary>
		[SerializeField]
		private GameObject[] objects;

		/// <summary>
		/// The listed objects, or, when none are listed, the direct child game objects in transform order.
		/// </summary>
		public GameObject[] children
		{
			get
			{
				if (objects != null && objects.Length > 0)
				{
					return objects;
				}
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
				GameObject[] all = children;
				if (currentChildIndex < 0 || currentChildIndex >= all.Length)
				{
					return null;
				}
				return all[currentChildIndex];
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
			GameObject[] all = children;
			for (int i = 0; i < all.Length; i++)
			{
				all[i].SetActive(i == index);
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
			setCurrentChildIndex(Random.Range(0, children.Length));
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
			return children[index].GetComponent<T>();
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
