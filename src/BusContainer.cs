/*
 * Holds the people currently on the bus behind one shared instance, created on demand by
 * GetSington; Awake keeps the first instance and destroys the GameObject of any later one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusContainer : MonoBehaviour {
	public List<DancePeople> inbusPersons = new List<DancePeople>();
	public PeoplePrefabLoader peoplePrefabLoader; 

	private static BusContainer sington;
	public static BusContainer GetSington(){
		if (sington == null) {
			GameObject tempObject = new GameObject();
			tempObject.name = "BusContainerSington";
			sington = tempObject.AddComponent<BusContainer>();
		}
		return sington;
	}

	/// <summary>
	/// Removes the picked person, so each call returns a different one; on an empty list index 0 is
	/// out of range and throws.
	/// </summary>
	public DancePeople GetRandomInBusPerson(){
		int index = Random.Range (0,inbusPersons.Count);
		DancePeople rtn = inbusPersons [index];
		inbusPersons.RemoveAt (index);
		return rtn;
	}

	public void Awake(){
		if (sington == null) {
			sington = this;
		} else {
			Destroy(this.gameObject);
		}
	}
}
