// Stand-in for NGUI's UIWidgetContainer: the base of the NGUI controls.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
