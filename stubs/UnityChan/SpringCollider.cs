// Replacement for UnityChan's SpringCollider script: only the radius that ModelScale scales.
using UnityEngine;

namespace UnityChan
{
    public class SpringCollider : MonoBehaviour
    {
        public float radius;
    }
}
