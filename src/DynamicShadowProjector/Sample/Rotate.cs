/*
 * Turns the object about world up by m_rotateSpeed degrees per second, applied on the left so in
 * world space.
 */
using UnityEngine;

namespace DynamicShadowProjector.Sample
{
    /// <summary>
    /// Rotate self.
    /// </summary>
    public class Rotate : MonoBehaviour
    {
        public float m_rotateSpeed = 90.0f;

        void Update()
        {
            transform.rotation = Quaternion.AngleAxis(m_rotateSpeed * Time.deltaTime, Vector3.up) * transform.rotation;
        }
    }
}
