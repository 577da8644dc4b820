/*
 * Component holding two public integers, x and y, editable in the Inspector.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour {
	public int x;
	public int y;

}
