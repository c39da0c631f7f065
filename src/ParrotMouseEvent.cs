/*
 * A mouse event source whose handlers receive the clicked ParrotAnswerQuestion.
 */
using UnityEngine;
using EduUtils.Events;

public class ParrotMouseEvent : GenericMouseEvent<ParrotAnswerQuestion> 
{
}
