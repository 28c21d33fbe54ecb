/*
 * Draws wireframe shapes as debug lines: a circle approximated by a closed polygon lying
 * perpendicular to a given axis, and the twelve edges of a bounding box.
 */
using UnityEngine;

public class DebugDraw {
    public static void DrawCircle(Vector3 center, float radius, Vector3 upAxis, uint numberOfSubdivisions, Color color) {
        // Rotation that carries world up onto upAxis, so a circle built in the XZ plane ends up
        // perpendicular to upAxis.
        Quaternion angle = Quaternion.FromToRotation(Vector3.up, upAxis);
        // For example, 4 subdivisions give a step of about π/2, producing vertices near 0, π/2, π
        // and 3π/2, which form a square.
        float angleStep = 2.0f * Mathf.PI / (float)numberOfSubdivisions;

        Vector3 localvertex = new Vector3(radius, 0, 0);
        localvertex = angle * localvertex + center;
        // Kept so the final segment can close the polygon back to its starting vertex.
        Vector3 firstVertex = localvertex;
        for (float theta = angleStep; theta < 2.0f * Mathf.PI; theta+=angleStep) {
            float x_i = radius * Mathf.Cos(theta);
            float y_i = radius * Mathf.Sin(theta);
            Vector3 vertex_i = new Vector3(x_i, 0, y_i);
            vertex_i = angle * vertex_i + center;

            Debug.DrawLine(localvertex, vertex_i, color);
            localvertex = vertex_i;
        }
        Debug.DrawLine(localvertex, firstVertex, color);
    }

    public static void DrawBound(Bounds bound, Color color) {
        Vector3 center = bound.center;
        Vector3 extent = bound.extents;

        // Corners v0 to v3 lie on the min-z face and v4 to v7 on the max-z face; on each face,
        // odd-numbered corners have max y and the later pair has max x.
        Vector3 v0 = new Vector3(-extent.x, -extent.y, -extent.z) + center;
        Vector3 v1 = new Vector3(-extent.x, extent.y, -extent.z) + center;
        Vector3 v2 = new Vector3( extent.x, -extent.y, -extent.z) + center;
        Vector3 v3 = new Vector3( extent.x, extent.y, -extent.z) + center;

        Vector3 v4 = new Vector3(-extent.x, -extent.y, extent.z) + center;
        Vector3 v5 = new Vector3(-extent.x, extent.y, extent.z) + center;
        Vector3 v6 = new Vector3(extent.x, -extent.y, extent.z) + center;
        Vector3 v7 = new Vector3(extent.x, extent.y, extent.z) + center;

        Debug.DrawLine(v0, v1, color);
        Debug.DrawLine(v1, v3, color);
        Debug.DrawLine(v3, v2, color);
        Debug.DrawLine(v2, v0, color);

        Debug.DrawLine(v4, v5, color);
        Debug.DrawLine(v5, v7, color);
        Debug.DrawLine(v7, v6, color);
        Debug.DrawLine(v6, v4, color);

        // Joins each corner on the min-z face to its matching corner on the max-z face.
        Debug.DrawLine(v0, v4, color);
        Debug.DrawLine(v1, v5, color);
        Debug.DrawLine(v2, v6, color);
        Debug.DrawLine(v3, v7, color);
    }
}
