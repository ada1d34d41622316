/*
 * Each frame, finds every Target in the scene and projects it to screen pixels. A target inside
 * the view gets a box at its position. Any other target gets an arrow, pinned to a rectangle at
 * 90% of the half-screen around the centre and rotated toward the target. Both indicator kinds
 * come from pools, which must be used in a fixed order each frame: ResetPool rewinds the cursors,
 * GetIndicator and GetArrow hand out or create instances, and CleanPool destroys whatever this
 * frame did not use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OffScreenIndicator
{
    public class OffScreenMultiIndicators : MonoBehaviour
    {
        public BoxIndicator boxPrefab;
        public ArrowIndicator arrowPrefab;

        /// <summary>
        /// Pool instances are children of this object, and each cursor counts how many were handed
        /// out this frame.
        /// </summary>
        List<BoxIndicator> indicatorPool = new List<BoxIndicator>();
        List<ArrowIndicator> arrowPool = new List<ArrowIndicator>();
        int indicatorPoolCursor;  
        int arrowPoolCursor;  

        /// <summary>
        /// LateUpdate runs after all Update calls, so targets moved this frame are drawn at their
        /// new positions.
        /// </summary>
        void LateUpdate()
        {
            Paint();
        }
        
        void Paint()
        {
            ResetPool();

            Target[] targets = FindObjectsOfType(typeof(Target)) as Target[];

            foreach (Target target in targets)
            {
                // The result is in pixels, and z is the depth in front of the camera; a camera
                // tagged MainCamera is required.
                Vector3 screenPos = Camera.main.WorldToScreenPoint(target.transform.position);

                // A target exactly on a screen edge, or behind the camera, counts as off-screen.
                if (screenPos.z > 0 &&
                screenPos.x > 0 && screenPos.x < Screen.width &&
                screenPos.y > 0 && screenPos.y < Screen.height)
                {
                    BoxIndicator indicator = GetIndicator();
                    indicator.transform.position = screenPos;
                }
                else
                {
                    if (screenPos.z < 0)
                    {
                        //Invert screen position when its behind camera
                        screenPos *= -1;
                    }
                    
                    //Calculating middle of screen
                    Vector3 middleScreenPos = new Vector3(Screen.width, Screen.height) / 2;

                    //Calculating direction of target
                    screenPos -= middleScreenPos;

                    //Arrow angle calculate
                    float angleAtan2 = Mathf.Atan2(screenPos.y, screenPos.x);
                    // Atan2 measures from +x, so subtracting 90° makes angle 0 mean straight up,
                    // the sprite's resting direction.
                    angleAtan2 -= 90 * Mathf.Deg2Rad;//Offset of the sprite

                    //Cosine and sine of angle
                    float cos = Mathf.Cos(angleAtan2);
                    // With a = θ − 90°, cos(a) = sin θ and −sin(a) = cos θ, so sin is the
                    // direction's x component and cos its y component.
                    float sin = -Mathf.Sin(angleAtan2);

                    //Arrow screen position
                    screenPos = middleScreenPos + new Vector3(sin * 150, cos * 150, 0);
         
                    // This is the slope y/x of the direction line through the centre; straight up
                    // makes sin 0 and m infinite, so boundary.y / m yields x = 0.
                    float m = cos / sin;//Y=mx + b slope(m) : m = (y2-y1)/(x2-x1)
                
                    // These are the half-extents of the arrow's rectangle; for example, 1920×1080
                    // gives (864, 486).
                    Vector3 boundary = middleScreenPos * 0.9f;
                    // A positive y component means the target lies above centre, so the arrow is
                    // first placed on the top edge; for example, m = 1 gives (486, 486).
                    if (cos > 0)
                    {
                        screenPos = new Vector3(boundary.y / m, boundary.y, 0);
                    }
                    else
                    {
                        screenPos = new Vector3(-boundary.y / m, -boundary.y, 0);
                    }
      
                    // If the top or bottom hit lies beyond the sides, the arrow moves to the side
                    // edge instead; for example, m = 0.25 gives x = 1944 > 864, so the arrow lands
                    // at (864, 216).
                    if (screenPos.x > boundary.x)
                    { //checking left and right boundary
                        screenPos = new Vector3(boundary.x, boundary.x * m, 0);
                    }
                    else if(screenPos.x < -boundary.x)
                    {
                        screenPos = new Vector3(-boundary.x, -boundary.x * m, 0);
                    }
              
                    // This converts the centre-relative point back to absolute pixel coordinates.
                    screenPos += middleScreenPos;

                    //Arrow set position and rotation
                    ArrowIndicator arrow = GetArrow();
                    arrow.transform.position = screenPos;
                    // The rotation uses the offset angle, so the sprite's up axis points at the
                    // target.
                    arrow.transform.rotation = Quaternion.Euler(0, 0, angleAtan2 * Mathf.Rad2Deg);
                }
            }

            CleanPool();
        }

        /// <summary>
        /// This must run before any Get call in a frame; otherwise the cursors keep counting from
        /// the previous frame.
        /// </summary>
        void ResetPool()
        {
            indicatorPoolCursor = 0;
            arrowPoolCursor = 0;
        }

        /// <summary>
        /// Reuses the next pooled box if one exists, otherwise creates one and adds it to the pool;
        /// the cursor advances either way.
        /// </summary>
        BoxIndicator GetIndicator()
        {
            BoxIndicator indicator;

            if (indicatorPoolCursor < indicatorPool.Count)
            {
                indicator = indicatorPool[indicatorPoolCursor];
            }
            else
            {
                indicator = Instantiate(boxPrefab) as BoxIndicator;

                // Passing false keeps the prefab's local transform values under this parent.
                indicator.transform.SetParent(transform, false);

                indicatorPool.Add(indicator);
            }

            indicatorPoolCursor++;

            return indicator;
        }

        ArrowIndicator GetArrow()
        {
            ArrowIndicator arrow;

            if (arrowPoolCursor < arrowPool.Count)
            {
                arrow = arrowPool[arrowPoolCursor];
            }
            else
            {
                arrow = Instantiate(arrowPrefab) as ArrowIndicator;

                arrow.transform.SetParent(transform, false);

                arrowPool.Add(arrow);
            }

            arrowPoolCursor++;

            return arrow;
        }

        /// <summary>
        /// Trims from the end until each pool holds only what this frame used; for example, 5
        /// pooled with 3 used destroys the last 2.
        /// </summary>
        void CleanPool()
        {
            while (indicatorPool.Count > indicatorPoolCursor)
            {
                BoxIndicator indicator = indicatorPool[indicatorPool.Count - 1];

                indicatorPool.Remove(indicator);

                Destroy(indicator.gameObject);
            }

            while (arrowPool.Count > arrowPoolCursor)
            {
                ArrowIndicator arrow = arrowPool[arrowPool.Count - 1];

                arrowPool.Remove(arrow);

                Destroy(arrow.gameObject);
            }
        }
    }
}
