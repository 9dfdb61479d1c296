/*
 * On start, finds the structure and Water objects and the GUIManager on the main camera, and keeps
 * a list of level names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GenerateLevelMatrix : MonoBehaviour
{
	public GameObject structure;
	public GameObject WaterLoc;
	private GUIManager GUIManagerInst;
	public List<string> LevelList;
	public virtual void Start()
	{
		structure = GameObject.Find("structure");
		WaterLoc = GameObject.Find("Water");
		// Throws if no object named Main Camera exists.
		GUIManagerInst = ((GUIManager)GameObject.Find("Main Camera").GetComponent(typeof(GUIManager)));
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
	public GenerateLevelMatrix() => LevelList = new List<string>();
}
