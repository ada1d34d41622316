/*
 * Marks the arrow prefab that OffScreenMultiIndicators pools for off-screen targets.
 */
using UnityEngine;

namespace OffScreenIndicator
{
    public class ArrowIndicator : MonoBehaviour
    {
    }
}
