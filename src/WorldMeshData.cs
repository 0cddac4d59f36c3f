/*
 * Holds one sprite with its grid position and tint, and turns it into a standalone Mesh in the
 * sprite's local space. Whoever combines the meshes applies the position later. A static helper
 * computes per-vertex tangents for an existing mesh from its triangles, UVs and normals.
 */
using UnityEngine;

public class WorldMeshData {

    public Sprite MeshSprite;
    /// <summary>
    /// White unless the four-argument constructor sets it. It becomes the colour of every vertex in
    /// the generated mesh.
    /// </summary>
    private Color TintColor = Color.white;    
    private int _x;
    private int _y;

    public WorldMeshData(Sprite sprite,int x,int y) {
        MeshSprite = sprite;
        _x = x;
        _y = y;
    }

    public WorldMeshData(Sprite sprite, int x, int y,Color tint) {
        MeshSprite = sprite;
        _x = x;
        _y = y;
        TintColor = tint;
    }


    /// <summary>
    /// The grid coordinates as a translation with z 0, used to place this sprite's mesh.
    /// </summary>
    public Vector3 Position
    {
        get { return new Vector3(_x,_y,0); }
    }

    /// <summary>
    /// Returns null when there is no sprite. Vertices keep the sprite's x and y with z 0, all
    /// normals point to -z, tangents are fixed at (1,0,0,1) and every vertex gets the tint. Each
    /// call creates a new Mesh, and the caller owns it.
    /// </summary>
    public Mesh GenerateMeshFromSprite() {
        if (MeshSprite == null)
            return null;

        Vector3[] modifiedVertices = new Vector3[MeshSprite.vertices.Length];
        Vector3[] normals = new Vector3[modifiedVertices.Length];
        Vector2[] uv = MeshSprite.uv;
        Vector4[] tangents = new Vector4[modifiedVertices.Length];
        Color[] vertexTints = new Color[modifiedVertices.Length];
        int[] triangles = new int[MeshSprite.triangles.Length];

        for (int i = 0; i < modifiedVertices.Length; i++) {
            modifiedVertices[i] = new Vector3(MeshSprite.vertices[i].x,MeshSprite.vertices[i].y);
            normals[i] = -Vector3.forward;
            tangents[i] = new Vector4(1,0,0,1);
            vertexTints[i] = TintColor;
        }

        // Sprite triangles are 16-bit indices but Mesh.triangles takes int, so each index is
        // widened one at a time.
        for (int i=0;i< triangles.Length; i++) {
            triangles[i] = MeshSprite.triangles[i];
        }

        return new Mesh {
            vertices = modifiedVertices,
            normals = normals,
            uv = uv,
            triangles = triangles,
            tangents = tangents,
            colors = vertexTints
        };
    }

    /// <summary>
    /// Expects triangles in groups of three, and one uv and one normal per vertex. For each
    /// triangle, the edge vectors are solved against the UV deltas to get the directions of
    /// increasing u (sdir) and v (tdir). These are added to all three of its vertices.
    /// </summary>
    public static void calculateMeshTangents(Mesh mesh) {
        //speed up math by copying the mesh arrays
        int[] triangles = mesh.triangles;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uv = mesh.uv;
        Vector3[] normals = mesh.normals;

        //variable definitions
        int triangleCount = triangles.Length;
        int vertexCount = vertices.Length;

        Vector3[] tan1 = new Vector3[vertexCount];
        Vector3[] tan2 = new Vector3[vertexCount];

        Vector4[] tangents = new Vector4[vertexCount];

        // Example: vertices (0,0,0), (1,0,0), (0,1,0) with UVs (0,0), (1,0), (0,1) give div 1,
        // sdir (1,0,0) and tdir (0,1,0).
        for (long a = 0; a < triangleCount; a += 3) {
            long i1 = triangles[a + 0];
            long i2 = triangles[a + 1];
            long i3 = triangles[a + 2];

            Vector3 v1 = vertices[i1];
            Vector3 v2 = vertices[i2];
            Vector3 v3 = vertices[i3];

            Vector2 w1 = uv[i1];
            Vector2 w2 = uv[i2];
            Vector2 w3 = uv[i3];

            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;

            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;

            float div = s1 * t2 - s2 * t1;
            float r = 1f / div;

            Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
            Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);

            tan1[i1] += sdir;
            tan1[i2] += sdir;
            tan1[i3] += sdir;

            tan2[i1] += tdir;
            tan2[i2] += tdir;
            tan2[i3] += tdir;
        }


        // Each summed u direction is made perpendicular to the normal and stored as xyz, and w
        // records handedness. In the example, with normal (0,0,-1), cross(n,t) is (0,-1,0); its
        // dot with tdir is -1, so w is -1.
        for (long a = 0; a < vertexCount; ++a) {
            Vector3 n = normals[a];
            Vector3 t = tan1[a];

            Vector3.OrthoNormalize(ref n, ref t);
            tangents[a].x = t.x;
            tangents[a].y = t.y;
            tangents[a].z = t.z;

            tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0f) ? -1f : 1f;

        }

        mesh.tangents = tangents;
    }
}
