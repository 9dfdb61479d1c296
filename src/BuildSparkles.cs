/*
 * Builds a flat square grid of vertices on the z = 0 plane, loads it into a mesh on this object's
 * MeshFilter, and sets the attached ParticleEmitter to a fixed emission count scaled by the grid
 * length. ConstructFire must run the steps in order: the grid needs spacing and a cleared list,
 * and the emission count uses setLength.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BuildSparkles : MonoBehaviour
{
	public float setLength;
	public float spacing;
	public float emitPerUnit;
	public ParticleEmitter theEmitter;
	public Mesh mesh;
	private List<Vector3> vertsList;
	public virtual void Start()
	{
		setLength = 0.9f;
		emitPerUnit = 10;
		ConstructFire();
	}
	public virtual void ConstructFire()
	{
		spacing = 0.1f;
		theEmitter = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
		StartMesh();
		SetVerts(setLength);
		BuildMesh();
		SetEmitter();
	}
	public virtual void SetEmitter()
	{
		// Setting min and max to the same value makes the emission count fixed.
		theEmitter.maxEmission = theEmitter.minEmission = UnityBuiltins.parseInt(setLength * emitPerUnit);
	}
	public virtual void SetVerts(float theLength)
	{
		vertsList.Clear();
		int grids1 = UnityBuiltins.parseInt(theLength / spacing);
		// Integer division halves the count, so if grids1 is 9 the indices run from -4 to 3,
		// giving 8 per axis and 64 vertices.
		for (int ii = -grids1 / 2; ii < grids1 / 2; ii++)
		{
			for (int jj = -grids1 / 2; jj < grids1 / 2; jj++)
			{
				vertsList.Add(new Vector3(ii * spacing, jj * spacing, 0));
			}
		}
	}
	public virtual void StartMesh()
	{
		// The mesh is created only once, so later calls to ConstructFire reuse it.
		if (!mesh)
		{
			mesh = new Mesh();
			((MeshFilter)GetComponent(typeof(MeshFilter))).mesh = mesh;
			mesh.name = "ParticleMesh";
		}
	}
	public virtual void BuildMesh()
	{
		mesh.Clear();
		mesh.vertices = vertsList.ToArray();
		int[] tris = new int[vertsList.Count * 3];
		for (int i = 0; i < vertsList.Count; i++)
		{
			// Each index repeats three times, so i = 0, 1, 2 give 0 and i = 3, 4, 5 give 1, and
			// the entries past Count stay 0.
			tris[i] = Mathf.FloorToInt(i / 3f);
		}
		mesh.triangles = tris;
	}
	public virtual void Main()
	{
	}
	public BuildSparkles()
	{
		// Start replaces setLength and emitPerUnit with its own values.
		setLength = 5.0f;
		spacing = 0.1f;
		emitPerUnit = 100.0f;
		vertsList = new List<Vector3>();
	}
}
