// Stand-in for Hedgehog Team's HTSpriteSheet component: no sprite sheet is played.
using UnityEngine;

public class HTSpriteSheet : MonoBehaviour
{
}
