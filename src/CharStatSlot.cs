using UnityEngine;

/// <summary>
/// A character stat row of the stat window; StatWindow only keeps the slots it finds by id.
/// </summary>
public class CharStatSlot : MonoBehaviour
{
}
