/*
 * Builds a mesh of points along x for a particle emitter and sets emission from the length;
 * ConstructFire runs the steps in order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;

public class BuildFireMesh : MonoBehaviour {
public float setLength = 5.0f;
public float spacing = 0.1f;


public float emitPerUnit = 100;

public ParticleEmitter theEmitter;
public Mesh mesh;

private List<Vector3> vertsList = new List<Vector3>();

public void ConstructFire()
{
	theEmitter = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
	StartMesh();
	SetVerts(setLength);
	BuildMesh();
	SetEmitter();
}

public void SetEmitter()
{
	// Defaults give 5 times 100, so 500 for both minimum and maximum.
	theEmitter.maxEmission = theEmitter.minEmission = UnityBuiltins.parseInt(setLength * emitPerUnit);
}

public void SetVerts(float theLength)
{
	vertsList.Clear();
	// Points are centred on 0: with numVert 50, t runs from -25 to 24.
	int numVert = UnityBuiltins.parseInt(theLength / spacing);
	for (int t = -numVert / 2; t < numVert / 2; t ++)
		vertsList.Add(new Vector3(t * spacing, 0, 0));
}

public void StartMesh()
{
	// The mesh is created and attached once; later builds reuse it.
	if (!mesh)
	{
	 	mesh = new Mesh();
		(GetComponent(typeof(MeshFilter)) as MeshFilter).mesh = mesh;
		mesh.name = "ParticleMesh";
	}
}

public void BuildMesh()
{
	mesh.Clear();
	mesh.vertices = vertsList.ToArray();
	
	int[] theTriangs = new int[vertsList.Count * 3];
	for (int u = 0; u < vertsList.Count; u++)
		theTriangs[u] = Mathf.FloorToInt(u / 3f);

	mesh.triangles = theTriangs;
}

}
