// Does the engine's part: builds the scene, makes the Targets of each frame read from standard
// input (one line a frame, positions as x,y,z separated by spaces), calls LateUpdate and prints
// the markers. The screen keeps the stand-in's 1920x1080.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using OffScreenIndicator;
using UnityEngine;

new GameObject().AddComponent<Camera>();
OffScreenMultiIndicators indicators = new GameObject().AddComponent<OffScreenMultiIndicators>();
indicators.boxPrefab = new GameObject().AddComponent<BoxIndicator>();
indicators.arrowPrefab = new GameObject().AddComponent<ArrowIndicator>();
MethodInfo lateUpdate = typeof(OffScreenMultiIndicators).GetMethod("LateUpdate", BindingFlags.Instance | BindingFlags.NonPublic);

List<Target> targets = new List<Target>();
string line;
for (int frame = 1; (line = System.Console.ReadLine()) != null; frame++)
{
    targets.ForEach(Object.Destroy);
    targets.Clear();
    foreach (string position in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
    {
        float[] p = System.Array.ConvertAll(position.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
        Target target = new GameObject().AddComponent<Target>();
        target.transform.position = new Vector3(p[0], p[1], p[2]);
        targets.Add(target);
    }
    lateUpdate.Invoke(indicators, null);

    System.Console.WriteLine($"frame {frame}");
    foreach (Component marker in Object.FindObjectsOfType(typeof(Component)))
    {
        // Markers are the component's children; the prefabs are not.
        Transform at = marker.transform;
        if (at.parent == indicators.transform)
        {
            System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture, marker is BoxIndicator ? "box ({0:0.#}, {1:0.#})" : "arrow ({0:0.#}, {1:0.#}) {2:0.#}",
                at.position.x, at.position.y, at.rotation.eulerAngles.z));
        }
    }
}
