/*
 * Shows a non-negative integer with one ObjectSequence per digit and hides leading zeros. Because
 * it runs in edit mode, changing currentNumber or setting reDraw makes Update call setNumber.
 */
using UnityEngine;

namespace EduUtils.Visual
{
	
	[ExecuteInEditMode]
	public class ObjectSequenceNumberDisplay: MonoBehaviour {
		
		public ObjectSequence[] numbers;
		
		public int spritesStartFrom=0;
		
		public int currentNumber=0;
		private int oldCurrentNumber=0;
		public bool reDraw=true;
		
		public virtual void setNumber(int number)
		{
			// Skips the work when the number is unchanged and no redraw is forced.
			if(number==this.currentNumber && this.oldCurrentNumber==number && !this.reDraw)
				return;
			if(number<0)
			{
				Debug.LogWarning("Cannot display "+number+". Value must be positive.");
				return;
			}
			var n=number.ToString();
			if(n.Length>numbers.Length)
			{
				Debug.LogWarning("Cannot display "+n+". Maximum amount of digits is: "+numbers.Length);
				return;
			}
			// Example: 42 with 4 slots pads to "0042", and the two leading slots are hidden.
			for(;n.Length<numbers.Length;)
			{
				n="0"+n;
			}
			foreach(ObjectSequence nn in this.numbers)
			{
				nn.gameObject.SetActive(true);
			}
			
			
			var hasDigit=false;
			for(int i=0;i<numbers.Length;i++)
			{
				var d=int.Parse(n[i]+"");
				
				if(d==0 && !hasDigit)
				{
					numbers[i].gameObject.SetActive(false);
				}
				else
				{
					hasDigit=true;
				}
				// spritesStartFrom shifts each digit to a child index; with 1, digit 5 selects
				// child 4.
				numbers[i].setCurrentChildIndex(d-this.spritesStartFrom);
			}
			// For 0 every slot was hidden, so the last slot is shown again with the zero's shifted child.
			if(!hasDigit)//tha last one was a zero, so we want to show it
			{
				this.numbers[numbers.Length-1].setCurrentChildIndex(-this.spritesStartFrom);
				this.numbers[numbers.Length-1].gameObject.SetActive(true);
			}
			this.oldCurrentNumber=number;
			this.currentNumber=number;
		}
		protected virtual void Update()
		{
			if(this.numbers==null)
				return;
			if(this.numbers.Length==0)
				return;
			if(this.oldCurrentNumber!=this.currentNumber || this.reDraw)
			{
				this.setNumber(this.currentNumber);
				// Clearing reDraw stops Update from redrawing again until something changes.
				this.reDraw=false;
			}
		}
	}
}
