/*
 * Combines several meshes into one SkinnedMeshRenderer on this object, drawn with one material.
 * Each source mesh becomes its own bone, driven by its original transform, so the parts still move
 * with their objects. convert() takes filters from the children when none were assigned and sums
 * the array sizes. It then copies the geometry with offset triangle indices, hides the source
 * renderers and attaches the new mesh.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour {

	public MeshFilter[] meshFilters;
	public Material material;
	// Use this for initialization
	void Start () {
	
	}
	
	public void convert(){
		// Find all the mesh filters in our children
		if(meshFilters.Length==0)
		{
			// GetComponentsInChildren includes this object itself, so a MeshFilter here would also
			// be merged.
			Component[] children = GetComponentsInChildren(typeof(MeshFilter));
			// Create our arrays
			meshFilters = new MeshFilter[children.Length];
			int k = 0;
			foreach (Component child in children)
			{
				meshFilters[k++] = (MeshFilter)child;
			}
		}
		
		// Determine how big our arrays need to be
		int numVertices		= 0;
		int numNormals		= 0;
		int numTriangles	= 0;
		int numUVs			= 0;
		// Calcuate the number
		foreach (MeshFilter meshFilter in meshFilters)
		{
			numVertices += meshFilter.mesh.vertices.Length;
			numNormals += meshFilter.mesh.normals.Length;
			numTriangles += meshFilter.mesh.triangles.Length;
			numUVs += meshFilter.mesh.uv.Length;

			// When none is assigned, the first part's material is used for the whole merged mesh.
			if (material==null){
				material=meshFilter.gameObject.renderer.material;
			}
		}
		// Allocate our arrays
		Vector3[] vertices			= new Vector3[numVertices];
		Vector3[] normals			= new Vector3[numNormals];
		Transform[] transforms		= new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses		= new Matrix4x4[meshFilters.Length];
		BoneWeight[] boneWeights	= new BoneWeight[numVertices];
		int[] triangles				= new int[numTriangles];
		Vector2[] uvs				= new Vector2[numUVs];
		// Extract all the information we need from the parts we have (vertices, normals
		// triangles, uvs, etc.)
		int nVertexOffset = 0;
		int nNormalOffset = 0;
		int nTriangleIndex = 0;
		int nUVIndex = 0;
		int nMeshIndex = 0;
		foreach (MeshFilter meshFilter in meshFilters)
		{
		
			// Indices shift by the vertices already copied; after a 24-vertex mesh, the next
			// mesh's index 0 becomes 24. This must run before the vertex loop advances
			// nVertexOffset.
			foreach (int triangle in meshFilter.mesh.triangles)
				triangles[nTriangleIndex++] = (triangle + nVertexOffset);
			
			transforms[nMeshIndex] = meshFilter.transform;
			// With an identity bind pose, vertices stay in their part's local space and the bone
			// transform places them.
			bindPoses[nMeshIndex] = Matrix4x4.identity;
			
			foreach (Vector3 vertex in meshFilter.mesh.vertices)
			{
				// Each vertex is weighted fully to its own part's bone.
				boneWeights[nVertexOffset].weight0 = 1.0f;
				boneWeights[nVertexOffset].boneIndex0 = nMeshIndex;
				vertices[nVertexOffset++] = vertex;
			}
			
			// Normals and UVs use their own counters, so they line up with vertices only when
			// every part has one of each per vertex.
			foreach (Vector3 normal in meshFilter.mesh.normals)
			{
				normals[nNormalOffset++] = normal;
			}
			
			foreach (Vector2 uv in meshFilter.mesh.uv)
				uvs[nUVIndex++] = uv;
				
			nMeshIndex++;
			
			MeshRenderer mr = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			// Source renderers are hidden so parts aren't drawn twice; the objects remain as
			// bones.
			if (mr != null) mr.enabled = false;
		}
		
		// Create our mesh object
		Mesh mesh = new Mesh();
		mesh.name = gameObject.name;
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.boneWeights = boneWeights;
		mesh.uv = uvs;
		mesh.triangles = triangles;
		mesh.bindposes = bindPoses;
	
		// Create out skinned mesh renderer and attach it to our game object
		SkinnedMeshRenderer smr = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		smr.sharedMesh = mesh;
		smr.bones = transforms;
		
		renderer.material=material;

	}

}
