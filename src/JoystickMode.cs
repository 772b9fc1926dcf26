/*
 * Lists three axis settings: all axes, horizontal only or vertical only.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public enum JoystickMode
{
	AllAxis,
	Horizontal,
	Vertical
}
