/*
 * An empty behaviour with only blank Start and Update hooks.
 */
using UnityEngine;

public class StackingItemIconWindow : MonoBehaviour
{
    void Start() {}
    void Update() {}
}
