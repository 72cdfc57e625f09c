/*
 * Enlarges the object's BoxCollider once, on its first LateUpdate, by m_scaleCollisionBy on every
 * axis.
 */
using UnityEngine;

public class GUICollision : MonoBehaviour {

    private bool m_init = true;
    public float m_scaleCollisionBy = 1.0f;
    private bool m_grow = true;
    private Vector3 m_originalSize = Vector3.zero;


    void LateUpdate()
    {
        if (m_init)
        {
            if (GetComponent<BoxCollider>())
            {
                // The stored size is the base for scaling. For example, size (2, 1, 1) with factor
                // 1.5 becomes (3, 1.5, 1.5).
                m_originalSize = GetComponent<BoxCollider>().size;
            }
            GrowCollision();
            m_init = false;
        }

        if (m_grow)
        {
            GrowCollision();
        }
    }

    private void GrowCollision()
    {
        if (GetComponent<BoxCollider>())
        {
            Vector3 scaledSize = m_originalSize;
            scaledSize.x *= m_scaleCollisionBy;
            scaledSize.y *= m_scaleCollisionBy;
            scaledSize.z *= m_scaleCollisionBy;
            GetComponent<BoxCollider>().size = scaledSize;
        }
        // Cleared even when there is no collider, so the growth never repeats.
        m_grow = false;
    }
}
