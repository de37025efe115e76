// Replacement for UnityChan's SpringBone script: only the radius that ModelScale scales; the
// spring physics isn't called here.
using UnityEngine;

namespace UnityChan
{
    public class SpringBone : MonoBehaviour
    {
        public float radius;
    }
}
