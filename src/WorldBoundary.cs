/*
 * Describes a rectangular play area in world units, built from an orthographic camera size, a 16:9
 * aspect and a grid of map screens, with a strip cut from the top. It picks random points inside
 * the area, tests points and spheres against its edges and draws it in the editor.
 */
using UnityEngine;
public class WorldBoundary : MonoBehaviour {
    public float orthoSize = 3.2f;
    public int mapWidth = 1;
    public int mapHeight = 1;
    public Vector3 origin = new Vector3(0.0f, 0.0f, 0.0f);
    public float topLetterBoxCutOff = 20.0f;

    /// <summary>
    /// One screen is twice orthoSize wide times 16/9, so the default 3.2 gives about 11.38 units
    /// per map column.
    /// </summary>
    public float WorldWidth { get { return orthoSize * 2.0f * 1.7777778f * mapWidth; } }
    /// <summary>
    /// With orthoSize 3.2, two map rows and a cut-off of 2, the height is 6.4 × 2 − 2 = 10.8.
    /// </summary>
    public float WorldHeight { get { return orthoSize * 2.0f * mapHeight - topLetterBoxCutOff; } }
    public Vector3 Origin { get { return origin; } }
    public float Left { get { return Origin.x; } }
    public float Right { get { return Origin.x + WorldWidth; } }
    /// <summary>
    /// y grows upward, so Top sits below the origin by the cut-off and Bottom lies a further
    /// WorldHeight below Top.
    /// </summary>
    public float Top { get { return Origin.y - topLetterBoxCutOff; } }
    public float Bottom { get { return Origin.y - WorldHeight - topLetterBoxCutOff; } }

    void OnDrawGizmos()
    {
        float height = orthoSize * 2.0f;
        float width = height * 1.7777778f * mapWidth;
        height *= mapHeight;

        Vector3 pos = origin + new Vector3(width, -topLetterBoxCutOff - height, 0) * 0.5f;
        Color oldColor = Gizmos.color;
        Gizmos.color = Color.red;
        Gizmos.matrix = gameObject.transform.localToWorldMatrix;
        Gizmos.DrawWireCube(pos, new Vector3(width, height - topLetterBoxCutOff, 1));
        Gizmos.color = oldColor;
    }
    //---------------------------------------------------------------------------------------
    public Vector3 GetRandomPositionInBoundary()
    {
        Vector3 ret = Vector3.zero;
        ret.x = Random.Range(Left, Right);
        ret.y = Random.Range(Bottom, Top);
        ret.z = 0.0f;

        return ret;
    }
    //---------------------------------------------------------------------------------------
    public bool PointInBounds( Vector3 pos )
    {
        if( pos.x < Left )
            return false;
        if( pos.x > Right )
            return false;
        // Points exactly on an edge count as inside.
        if( pos.y > Top )
            return false;
        if( pos.y < Bottom )
            return false;

        return true;
    }
    //---------------------------------------------------------------------------------------
    public bool SphereInBounds( Vector3 pos, float radius )
    {
        // The sphere is tested as its bounding square, each bound pulled inward by radius.
        if( pos.x - radius < Left )
            return false;
        if( pos.x + radius > Right )
            return false;
        if( pos.y + radius > Top )
            return false;
        if( pos.y - radius < Bottom )
            return false;

        return true;
    }

    void Start() {
    }

    void Update() {
    }
}
