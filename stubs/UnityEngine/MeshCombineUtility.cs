// A small working replacement for MeshCombineUtility, Unity's standard-assets script that TreeCreator calls:
// it merges mesh instances into one mesh through their transforms. Written for this project, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MeshCombineUtility
	{
		public struct MeshInstance
		{
			public Mesh mesh;
			public int subMeshIndex;
			public Matrix4x4 transform;
		}

		// Vertices and normals are carried into the common space of the instances' transforms; each
		// instance adds the triangles of its chosen submesh, renumbered after the vertices before it.
		public static Mesh Combine (MeshInstance[] combines, bool generateStrips)
		{
			List<Vector3> vertices = new List<Vector3> (), normals = new List<Vector3> ();
			List<Vector2> uv = new List<Vector2> ();
			List<int> triangles = new List<int> ();
			foreach (MeshInstance c in combines) {
				if (c.mesh == null) continue;
				int offset = vertices.Count;
				foreach (Vector3 v in c.mesh.vertices) vertices.Add (c.transform.MultiplyPoint3x4 (v));
				for (int i = 0; i < c.mesh.vertices.Length; i++) {
					normals.Add (i < c.mesh.normals.Length ? c.transform.MultiplyVector (c.mesh.normals [i]).normalized : Vector3.up);
					uv.Add (i < c.mesh.uv.Length ? c.mesh.uv [i] : Vector2.zero);
				}
				foreach (int t in c.mesh.GetTriangles (c.subMeshIndex)) triangles.Add (t + offset);
			}
			return new Mesh { name = "Combined Mesh", vertices = vertices.ToArray (), normals = normals.ToArray (), uv = uv.ToArray (), triangles = triangles.ToArray () };
		}
	}
}
