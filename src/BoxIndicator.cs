/*
 * Marks the box prefab that OffScreenMultiIndicators places over on-screen targets.
 */
using UnityEngine;

namespace OffScreenIndicator
{
    public class BoxIndicator : MonoBehaviour
    {
    }
}
