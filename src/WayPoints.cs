/*
 * Draws a waypoint path in the editor from this object's descendants in hierarchy order, joining
 * each point to the previous one with a line and marking it with a wire sphere.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayPoints : MonoBehaviour {

    private Transform[] childTransforms;
    public List<Transform> paht_objs = new List<Transform>();
    public Color rayColor = Color.red;

    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        // GetComponentsInChildren also returns this root, so the list is rebuilt on every draw
        // with the root left out.
        childTransforms = GetComponentsInChildren<Transform>();
        paht_objs.Clear();

        foreach (Transform path_obj in childTransforms)
        {
            if (path_obj != this.transform)
            {
                paht_objs.Add(path_obj);
            }
        }
        for (int i = 0; i < paht_objs.Count; i++)
        {
            Vector3 position = paht_objs[i].position;
            // The first point gets no sphere, because lines and spheres are drawn only from the
            // second point onward.
            if (i > 0)
            {
                Vector3 previous = paht_objs[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
} 
