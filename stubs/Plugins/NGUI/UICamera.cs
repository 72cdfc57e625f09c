// Stand-in for NGUI's UICamera: the touch state that the host sets before it sends an event.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public static int currentTouchID = -100;
}
