using UnityEngine;

namespace EduUtils.Visual
{
	///	<summary>
	///	Renderer layer. Allows the Renderer component to have its sortingLayer preference set by name
	///	</summary>
	[ExecuteInEditMode]
	public class RendererLayer: MonoBehaviour 
	{
		public string sortingLayer;
		
		private Renderer getMeshRenderer()
		{
			return this.gameObject.GetComponent<Renderer>();
		}
		
		void Update () 
	{
			// This runs every frame, in edit mode too. An empty name keeps the renderer's current
			// layer.
			if(getMeshRenderer().sortingLayerName!=sortingLayer && sortingLayer!=string.Empty)
			{
				getMeshRenderer().sortingLayerName=sortingLayer;
			}
		}
	}
}
