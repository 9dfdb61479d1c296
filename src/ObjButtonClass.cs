/*
 * Value pairing a button label with a prefab name and a tile texture.
 */
using UnityEngine;

public struct ObjButtonClass
{
	public string ButtonLabel;
	public string PrefabName;
	public Texture tile;

	public ObjButtonClass(string ButtonLabel, string PrefabName, Texture tile)
	{
		this.ButtonLabel = ButtonLabel;
		this.PrefabName = PrefabName;
		this.tile = tile;
	}
}
