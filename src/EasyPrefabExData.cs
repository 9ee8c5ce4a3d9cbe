/*
 * Saves a component's public fields as name, type and text entries, and writes such entries back
 * by reflection. Subclasses override GetExData to clear dataList and refill it with RegisterValue.
 * SetExData matches each entry to a field by name and parses the text by its recorded type name,
 * handling only Boolean, Single, Int32 and String.
 */
using UnityEngine;
using System.Collections.Generic; 
using System;
using System.Reflection;
public class EasyPrefabExData : MonoBehaviour {
	[HideInInspector]
	public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();
	public virtual void GetExData(){
		dataList.Clear ();
	}
	public virtual void SetExData(List<EasyPrefabsStringData> list)
	{
		for (int j = 0; j < list.Count; j++ ) {
			try{
				// GetField without binding flags finds only public fields. A bad entry is logged,
				// and the loop goes on to the next one.
				FieldInfo myfieldInfo =  this.GetType().GetField (list[j].Name);
				 
				if(myfieldInfo != null)
				{
					if(list[j].type =="System.Boolean")
					{
						bool value = bool.Parse(list[j].value);
						myfieldInfo.SetValue(this,value);
					}
					if(list[j].type =="System.Single")
					{

						float value = float.Parse(list[j].value);
						myfieldInfo.SetValue(this,value);
					}
					if(list[j].type =="System.Int32")
					{ 
						int value = int.Parse(list[j].value);
						myfieldInfo.SetValue(this,value);
					}
					if(list[j].type =="System.String")
					{ 
						string value = list[j].value;
						myfieldInfo.SetValue(this,value);
					}
				 
				}
				else
					Debug.Log ( gameObject.name + " didn't have a field :" + list[j].Name , this.gameObject);
			}catch(Exception){
				Debug.LogError (this.gameObject.name + " -> Field Name "+list[j].Name+ " Set Value Value Error ",this.gameObject);

			}
		}
	}

	public static EnumType GetEnumValue<EnumType>(string enumTypeValueString)
	{
		EnumType returnValue = default(EnumType);
		try{
			returnValue = (EnumType)Enum.Parse(typeof(EnumType), enumTypeValueString);
		}catch(Exception e){
			Debug.LogError ("Parse Error:" + e.Message);
		}
		return returnValue;
 
	}
 
	public void RegisterValue<T>(T addValue,string  variable){

		EasyPrefabsStringData itemData = new EasyPrefabsStringData ();
		itemData.Name = variable;
		// SetExData compares against this full type name, such as System.Int32 for an int.
		itemData.type = addValue.GetType ().FullName;
		itemData.value = addValue.ToString ();
		dataList.Add (itemData);
	}
}

[Serializable]
public class EasyPrefabsStringData{
	 
	public string Name;
 
	public string type;
 
	public string value;
}
