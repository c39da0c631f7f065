/*
 * Empty subclass that gives SpiderLetterBall its typed mouse-event component.
 */
using EduUtils.Common;
using EduUtils.Events;
using UnityEngine;

public class LetterBallEvent : GenericMouseEvent<SpiderLetterBall>
{

}
