/*
 * Mouse event component whose handlers receive the clicked MathMap.
 */
using UnityEngine;
using EduUtils.Events;

public class MapMouseEvent : GenericMouseEvent<MathMap> {
	
}
