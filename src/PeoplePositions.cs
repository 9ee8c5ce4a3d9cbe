/*
 * Hands out fixed stand points for people getting on and off, each drawn at random from an empty
 * pool and moved to a used pool so it is not handed out again; no method in this class moves a
 * point back. Start hides every marker object in the empty pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeoplePositions : MonoBehaviour {

    public List<Transform> emptyGetInPosition = new List<Transform>();
	public List<Transform> usedGetInPositionList = new List<Transform>();
	public List<Transform> emptyGetOffPosition = new List<Transform>();
	public List<Transform> usedGetOffPositionList = new List<Transform>();

	// Use this for initialization
	void Start () {
		//将每个人物站立的位置设为不可视，在本游戏中每个人物站立位置为固定的
		for (int i = 0; i < emptyGetInPosition.Count; i++) {
			emptyGetInPosition [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < emptyGetOffPosition.Count; i++) {
			emptyGetOffPosition [i].gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Returns null once every boarding point is used; RandomGetOffPosition does the same for its
	/// own pool.
	/// </summary>
	public Transform RandomGetInPosition(){
		Transform rtn = null;
		if (emptyGetInPosition.Count > 0) {

			// 随机获取一个可用的上车位置
			rtn = emptyGetInPosition[RandomEmptyIndex(emptyGetInPosition)];


            // 位置变化
            UsePosiiton (rtn, ref emptyGetInPosition, ref usedGetInPositionList);
			
		}
		return rtn;
	}

	public Transform RandomGetOffPosition(){
		Transform rtn = null;
		if (this.emptyGetOffPosition.Count > 0) {

			// 随机获取一个可用的下车位置
			rtn = emptyGetOffPosition[RandomEmptyIndex(emptyGetOffPosition)];

			// 位置变化
			UsePosiiton(rtn, ref emptyGetOffPosition, ref usedGetOffPositionList);
		}
		return rtn;
	}

	public int RandomEmptyIndex(List<Transform> emptyPositionList){
		
		if (emptyPositionList.Count <= 0) {
            return -1;
		}
		// Range covers 0 to Count*100-1, and modulo Count gives each index exactly 100 of those
		// values, so all are equally likely: with 3 points, 0..299 % 3.
		int index = UnityEngine.Random.Range(0,emptyPositionList.Count*100)%emptyPositionList.Count;
		return index;
	}

    /// <summary>
    /// The Contains checks mean a point already in the used list is not added a second time, and
    /// one already gone from the empty list is left as is.
    /// </summary>
    public Transform UsePosiiton(Transform targetTransform ,ref List<Transform> emptyPositionList,ref List<Transform> usedPosition)
	{
        if( emptyPositionList.Contains(targetTransform ))
        {
            emptyPositionList.Remove(targetTransform );
        }
        if(!usedPosition.Contains(targetTransform ))
        {
            usedPosition.Add(targetTransform );
        }
        return targetTransform;
    }
}
