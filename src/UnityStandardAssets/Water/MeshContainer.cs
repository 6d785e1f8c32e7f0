/*
 * Wraps a mesh with working copies of its vertex and normal arrays that callers edit and then push
 * back with Update.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public partial class MeshContainer
    {
        public Mesh mesh;
        public Vector3[] vertices;
        public Vector3[] normals;


        public MeshContainer(Mesh m)
        {
            mesh = m;
            vertices = m.vertices;
            normals = m.normals;
        }


        public void Update()
        {
            // Store the data in the mesh
            mesh.vertices = vertices;
            // Both arrays are assigned back, vertices first.
            mesh.normals = normals;
        }
    }
}
