/*
 * Static 2D helpers that push a Rigidbody2D toward a point, wrap an angle into [0, 360) and
 * average two points.
 */
using UnityEngine;

namespace EduUtils.Visual
{
	public class Geom
	{
		public static int _rows = 0;
	public static int _cols = 0;
	public static float _size = 0;
	public static GameObject _gridTemplate;

		public static void launchObj(GameObject objToLaunch,Vector3 launchPoint, Vector3 target, float velocity)
		{
			// A GameObject without a Rigidbody2D throws instead of being launched.
			if(objToLaunch.GetComponent<Rigidbody2D>()==null)
				throw new System.Exception("You can only launch an object with rigidbody2D!");
			Geom.launchObj(objToLaunch.GetComponent<Rigidbody2D>(), launchPoint, target, velocity);
		}
		public static void launchObj(Rigidbody2D objToLaunch,Vector3 launchPoint, Vector3 target, float velocity)
		{
			// The force is the normalized direction from launchPoint to target times velocity, and
			// z is ignored.
			Vector2 launch=new Vector2(target.x,target.y);//target
			launch-=new Vector2(launchPoint.x,launchPoint.y);
			launch.Normalize();
			launch=Vector2.Scale(launch,new Vector2(velocity,velocity));
			objToLaunch.AddForce(launch);
			
		}
		public static float normalRotation(float rot)
		{
			// Example: -30 becomes 330, and 725 becomes 5.
			for(;rot<0;rot+=360);
			for(;rot>=360;rot-=360);
			return rot;
		}

		public static Vector3 getMidPont(Vector3 p1, Vector3 p2)
		{
			return new Vector3((p1.x+p2.x)/2,(p1.y+p2.y)/2,(p1.z+p2.z)/2);
		}
		
	}
}
