using UnityEngine;

namespace EduUtils.Visual
{
	/// <summary>
	/// Line renderer layer. Allows the LineRenderer component to have its sortingLayer preference set by name
	/// </summary>
	[RequireComponent(typeof(LineRenderer))]
	[ExecuteInEditMode]
	public class LineRendererLayer: MonoBehaviour 
	{
		public string sortingLayer;
		
		private Renderer getMeshRenderer()
		{
			return gameObject.GetComponent<Renderer>();
		}
		
		void Update () 
	{
			// This runs every frame, in edit mode too. An empty name leaves the renderer's own
			// layer untouched.
			if(getMeshRenderer().sortingLayerName!=sortingLayer && sortingLayer!=string.Empty)
			{
				getMeshRenderer().sortingLayerName=sortingLayer;
			}
		}
	}
}
