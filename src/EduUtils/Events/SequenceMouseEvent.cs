/*
 * Closes the generic mouse event over ObjectSequence so it can be attached as a component.
 */
using UnityEngine;
using EduUtils.Visual;

namespace EduUtils.Events
{
	public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
	{
	}

}
