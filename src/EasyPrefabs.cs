/*
 * Records for a placed prefab: name, position, angle, scale, prefab reference and saved field
 * entries. One form is flat and carries a depth; the other nests its children in list.
 */
using UnityEngine;
using System.Collections.Generic;  

[System.Serializable]
public class EasyPrefabNodeData
{
	public string name;
	
	public Vector3 position;

	public Vector3 angle;

	public Vector3 scale;

	public int depth;
	 
	public GameObject prefab;

	public List<EasyPrefabsStringData> exData;

	public bool isFirsrOfChild = false;
	
}
public class EasyPrefabNodeDataTree
{
	public string name;
	
	public Vector3 position;
	
	public Vector3 angle;
	
	public Vector3 scale;
	 
	public GameObject prefab;
	
	public List<EasyPrefabsStringData> exData;
 
	public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}
