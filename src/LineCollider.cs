/*
 * Treats two endpoint objects as the ends of a line and draws it as a debug line each frame. When
 * enabled, it also draws an editor cube sized by radius at the first endpoint that is present.
 */
using UnityEngine;

public class LineCollider : MonoBehaviour {

    public GameObject point1;
    public GameObject point2;
    public bool drawRadiusTester = false;
    public float radius = 1.0f;
    public Vector3 Point1 { get { return point1.transform.position; } }
    public Vector3 Point2 { get { return point2.transform.position; } }

    void OnDrawGizmos()
    {
        if (drawRadiusTester)
        {
            Vector3 pos = Vector3.zero;
            if (point1) { pos = Point1; }
            else if (point2) { pos = Point2; }

            Gizmos.DrawCube(pos, new Vector3(radius, radius * 6, radius));
        }
    }

    // Use this for initialization
    void Start() {
        if (point1 == null) {
            // With no first endpoint assigned, the Player-tagged object becomes one end of the
            // line.
            point1 = GameObject.FindGameObjectWithTag("Player");
        }
    }

    // Update is called once per frame
    void Update() {
        Debug.DrawLine(Point1, Point2);
    }
}
