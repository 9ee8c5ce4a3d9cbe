/*
 * Builds a road level from square tile prefabs laid on a grid of 130-unit cells. The CreatMap
 * context action clears the previous build, places random tiles within per-difficulty budgets,
 * each one cell along the previous tile's exit direction, and records every road tile's prefab
 * name, position and angle; it then adds a start tile at the origin and an end tile after the last
 * exit. CreatLevel replays those records by name, so a recorded layout is rebuilt at Start when
 * autoCreat is set. Start also applies the weather through the scene's SceneChanger.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadMapCreator : MonoBehaviour {
	public GameObject[] maps;
	public int easyCount;
	public int mediumCount;
	public int hardCount;
	/// <summary>
	/// Working copies that CreatOne uses up, leaving the configured counts unchanged.
	/// </summary>
	private int easyCountSave;
	private int mediumCountSave;
	private int hardCountSave;
	public GameObject startMap;
	public GameObject endMap;
	public int nowIndex;
	public bool autoCreat = true;
	public List<Vector2>  mapIndex = new List<Vector2> ();
	public List<Map> loadmap = new List<Map>();
	public Vector2 nowVec=Vector2.zero;
	public List<string> mapsName;
	public List<Vector3> mapsPosition;
	public List<Vector3> mapsAnlge;
	public Vector3 startMapPosition;
	public Vector3 endMapPosition;
	public Vector3 startMapAngle;
	public Vector3 endMapAngle;
	public float BestTime;
	public int roadNumber=10;
	
	public int weather;//0正常，1小雪，2大雪
	// Use this for initialization
	void Start () {
		if (autoCreat) {
			CreatLevel ();
		}
        // Weather values other than 0, 1 and 2 leave the scene as it is; each branch needs a
        // SceneChanger in the scene, since FindObjectOfType returns null without one.
        if (weather == 0)
        {
			
            FindObjectOfType<SceneChanger>().SetNormal();
			
        }
        if (weather == 1)
        {
			
			FindObjectOfType<SceneChanger>().SetSmallSnow();
			
        }
        if (weather == 2)
        {
			
			FindObjectOfType<SceneChanger>().SetBigSnow();
			
		}
    }
    [ContextMenu("保存关卡")]
	void SaveLevel(){
		
	}
	[ContextMenu("加载关卡")]
	void LoadLevel(){
		CreatLevel ();
	}
	/// <summary>
	/// The three record lists are read by the same index, so they must have equal length; a name
	/// matching several prefabs in maps is instantiated once per match, and one matching none is
	/// skipped. The start and end tiles are added on every call.
	/// </summary>
	public void CreatLevel(){
		GameObject temp;
		for (int i = 0; i < mapsName.Count; i++) {
			for (int j = 0; j < maps.Length; j++) {
				if (mapsName[i]==maps[j].name) {
					temp=(GameObject)Instantiate(maps[j],mapsPosition[i],Quaternion.Euler(mapsAnlge[i]));
					temp.transform.parent=transform;
				}
			}
		}
		temp=(GameObject)Instantiate(startMap,startMapPosition,Quaternion.Euler(startMapAngle));
		temp.transform.parent=transform;
		temp=(GameObject)Instantiate(endMap,endMapPosition,Quaternion.Euler(endMapAngle));
		temp.transform.parent=transform;
	}
	[ContextMenu("CreatMap")]
	void CrearWorld(){
        Clear ();
		easyCountSave = easyCount;
		mediumCountSave = mediumCount;
		hardCountSave = hardCount;
		// CreatOne only lowers a budget that is above zero, so no count goes negative; the loop
		// therefore ends by this cap after 1000 calls, with flagged tiles no longer placed once
		// their budgets reach zero.
		int time=1000;
		while (easyCountSave>=0&&mediumCountSave>=0&&hardCountSave>=0) {
			CreatOne ();
			time--;
			if(time<=0)
			{
				break;
			}
			
			
		}

		GameObject temp;
		
        temp = (GameObject)Instantiate(startMap, new Vector3(0,0,0), Quaternion.Euler (0,0,0));
		Map startSetMap=temp.GetComponent<Map>();
		// Inserted at index 0 so the last entry of loadmap is still the last road tile; the start
		// tile has no entry in the name, position and angle lists.
		loadmap.Insert (0, startSetMap );
		temp.transform.parent=transform;

		startMapPosition=temp.transform.position;
		startMapAngle=temp.transform.eulerAngles;

		// Steps one cell past the last tile's exit; with no road tiles placed, the last entry is
		// the start tile itself.
		nowVec+=loadmap[loadmap.Count-1].outMapVec;

		// Grid cells map to world space by 130 units: cell (1, 3) becomes (130, 0, 390).
		temp=(GameObject)Instantiate(endMap,new Vector3(nowVec.x*130,0,nowVec.y*130),Quaternion.Euler (0,0,0));
        Map EndSetMap = temp.GetComponent<Map>();
		
		// Turns the end tile by the last exit: x 1 gives 270 degrees, x -1 gives 90, y 1 gives
		// 180, y -1 gives 0; if both components are set, the y checks win because they run last.
		if(loadmap[loadmap.Count-1].outMapVec.x==1)
		{
			temp.transform.localEulerAngles=new Vector3(0, 270, 0);
		}
		if(loadmap[loadmap.Count-1].outMapVec.x==-1)
		{
			temp.transform.localEulerAngles=new Vector3(0, 90, 0);
		}
		if(loadmap[loadmap.Count-1].outMapVec.y==1)
		{
			temp.transform.localEulerAngles=new Vector3(0, 180, 0);
		}
		if(loadmap[loadmap.Count-1].outMapVec.y==-1)
		{
			temp.transform.localEulerAngles=new Vector3(0, 0, 0);
		}
        loadmap.Add(EndSetMap);
        
        temp.transform.parent = transform;
		endMapPosition=temp.transform.position;
		endMapAngle=temp.transform.eulerAngles;

        // Counts road tiles only, 13 each: ten tiles give 130.
        BestTime = mapsName.Count *13;
    }
    /// <summary>
    /// DestroyImmediate removes tiles at once, also when run from the editor context menu; entries
    /// already destroyed compare equal to null and are skipped.
    /// </summary>
    void Clear()
    {
        nowIndex = 0;
        nowVec = Vector2.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                DestroyImmediate(loadmap[i].gameObject);
            }
        }
        mapIndex.Clear();
        loadmap.Clear();
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }
    void CreatOne(){
		int index = Random.Range (0, maps.Length);
		// A tile whose difficulty has no count left is skipped and costs one try. A tile flagged
		// with several difficulties uses up one of each, and none when it is skipped.
		if (maps [index].GetComponent<Map> ().easy) {
			if(easyCountSave>0)
			{easyCountSave--;}else
			{
				return;
			}
		}
		
		if (maps [index].GetComponent<Map> ().medium) {
			if(mediumCountSave>0)
			{mediumCountSave--;}else
			{
				if (maps [index].GetComponent<Map> ().easy) {easyCountSave++;}
				return;
			}
		}
		
		
		if (maps [index].GetComponent<Map> ().hard) {
			if(hardCountSave>0)
			{hardCountSave--;}else
			{
				if (maps [index].GetComponent<Map> ().easy) {easyCountSave++;}
				if (maps [index].GetComponent<Map> ().medium) {mediumCountSave++;}
				return;
			}
		}
		
		
		Vector2 forwardVector;
		// The first road tile always steps +y from the origin, to cell (0, 1); each later one
		// follows the outMapVec of the tile placed before it.
		if (nowIndex == 0) {
			forwardVector=new Vector2(0,1);
		}else
		{
			forwardVector=loadmap[loadmap.Count-1].outMapVec;
		}
		nowVec += forwardVector;
		GameObject temp = (GameObject)Instantiate(maps[index] ,new Vector3(nowVec.x*130,0,nowVec.y*130),Quaternion.Euler (0,0,0));
		Map nMap=temp.GetComponent<Map> ();
		// Instantiate appends "(Clone)" to the name; restoring the prefab name lets CreatLevel
		// match this record against maps later.
		temp.name=maps[index].name;
		
		// Receives the step direction used to reach this cell; the next call reads this tile's
		// outMapVec to place the one after it.
		nMap.ChooseRotateRandom (forwardVector);
		
		
		temp.transform.parent = transform;
		
		
		loadmap.Add(nMap);
		// One entry per road tile is appended to each of these lists together, so CreatLevel can
		// read them by the same index.
		mapIndex.Add (nowVec);
		mapsName.Add(temp.name);
		mapsPosition.Add(temp.transform.position);
		mapsAnlge.Add(temp.transform.eulerAngles);
		nowIndex++;
	}
}
