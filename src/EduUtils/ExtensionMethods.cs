using UnityEngine;

/// <summary>
/// Small helpers on engine types.
/// </summary>
public static class ExtensionMethods
{
	/// <summary>
	/// The object's T, added first when it has none.
	/// </summary>
	public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
	{
		T component = gameObject.GetComponent<T>();
		if (component == null)
		{
			component = gameObject.AddComponent<T>();
		}
		return component;
	}

	/// <summary>
	/// Turns the transform about z so its right side points at the target.
	/// </summary>
	public static void LookAt2D(this Transform transform, Transform target)
	{
		Vector3 direction = target.position - transform.position;
		float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.Euler(0, 0, angle);
	}

	/// <summary>
	/// Sets the world x position and keeps y and z.
	/// </summary>
	public static void setX(this Transform transform, float x)
	{
		Vector3 position = transform.position;
		transform.position = new Vector3(x, position.y, position.z);
	}
}
