using UnityEngine;

namespace OffScreenIndicator
{
    /// <summary>
    /// Tags an object to be marked; found anew every frame.
    /// </summary>
    public class Target : MonoBehaviour
    {
    }
}
