/*
 * Builds and caches static meshes that hold one degenerate triangle per cell of a totalWidth by
 * totalHeight grid. Each vertex carries a corner UV and the cell's normalized grid position in
 * uv2. GetMeshes reuses the cache unless it is missing, has a null entry, or the cell count
 * changed. It splits the triangles across meshes. Cleanup destroys the cached meshes.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
// Draw Triangles.
    class Triangles {
        /// <summary>
        /// The cell count the cached meshes were built for, compared with the request before reuse.
        /// </summary>
        static int currentTris = 0;

        private static Mesh[] meshes = null;

        private static bool HasMeshes() {
            if (meshes == null)
                return false;
            for (int i = 0; i < meshes.Length; ++i) {
                if (null == meshes[i]) {
                    return false;
                }
            }
            return true;
        }

        private static void Cleanup() {
            if (meshes == null)
                return;
            for (int i = 0; i < meshes.Length; ++i) {
                if (null != meshes[i]) {
                    GameObject.DestroyImmediate(meshes[i]);
                    meshes[i] = null;
                }
            }
            meshes = null;
        }

        private static Mesh[] GetMeshes(int totalWidth, int totalHeight) {
            if (HasMeshes() && currentTris == totalWidth * totalHeight)
                return meshes;

            // 65000 / 3 gives 21666 triangles per mesh, which keeps each mesh's vertices under the
            // 16-bit index limit.
            int maxTris = 65000 / 3;
            int totalTris = totalWidth * totalHeight;
            currentTris = totalTris;
            // For example, 200 by 150 gives 30000 triangles, and ceil(30000 / 21666) is 2 meshes.
            int meshCount = Mathf.CeilToInt((1.0f * totalTris) / (1.0f * maxTris));
            meshes = new Mesh[meshCount];

            int tris = 0;

            // Generate meshes with the given amount of triangles, spanning the whole screen
            int meshIndex = 0;
            for (tris = 0; tris < totalTris; ) {
                // The last mesh takes the remainder. For 30000 triangles, the first gets 21666 and
                // the second 8334.
                int trisForMesh = Mathf.FloorToInt(Mathf.Clamp(totalTris - tris, 0, maxTris));
                meshes[meshIndex] = GetMesh(trisForMesh, tris, totalWidth, totalHeight);
                meshIndex++;
                tris += maxTris;
            }
            return meshes;
        }

        private static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight) {
            Mesh mesh = new Mesh();
            // DontSave keeps these meshes out of scene saving, so they must be destroyed
            // explicitly, as Cleanup does.
            mesh.hideFlags = HideFlags.DontSave;
            Vector3[] verts = new Vector3[triCount * 3];
            Vector2[] uvs = new Vector2[triCount * 3];
            Vector2[] uv1 = new Vector2[triCount * 3];
            int[] tris = new int[triCount * 3];

            for (int i = 0; i < triCount; ++i) {
                int i3 = i * 3;
                int index = triOffset + i;
                // Cells run row-major. Index 25 with totalWidth 10 is column 5, row 2, so x is 0.5
                // and y is 2 / totalHeight.
                float x = Mathf.Floor(index % totalWidth) / totalWidth;
                float y = Mathf.Floor(index / totalWidth) / totalHeight;

                // Maps 0..1 to -1..1 at z 1. All three vertices share this position, and only
                // their uv corners differ.
                Vector3 pos = new Vector3(x * 2 - 1, y * 2 - 1, 1.0f);
                verts[i3] = pos;
                verts[i3 + 1] = pos;
                verts[i3 + 2] = pos;

                uvs[i3] = new Vector2(0, 0);
                uvs[i3 + 1] = new Vector2(1, 0);
                uvs[i3 + 2] = new Vector2(0, 1);

                uv1[i3] = new Vector2(x, y);
                uv1[i3 + 1] = new Vector2(x, y);
                uv1[i3 + 2] = new Vector2(x, y);

                // Vertices are not shared between triangles, so the indices simply run in order.
                tris[i3] = i3;
                tris[i3 + 1] = i3 + 1;
                tris[i3 + 2] = i3 + 2;
            }

            mesh.vertices = verts;
            mesh.triangles = tris;
            mesh.uv = uvs;
            mesh.uv2 = uv1;
            return mesh;
        }
    }
}
