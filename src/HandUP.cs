/*
 * When the player enters, the first 1 to Length-1 people waiting at getOnBusNode raise hands, e.g.
 * one to three of four; the flag rearms only when the player leaves.
 */
using UnityEngine;

public class HandUP : MonoBehaviour {
	public bool HandUpFlag = true;
	public DancePeople[] person;
	public GetOnBusNode getOnBusNode;
	public int aa;
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && HandUpFlag == true)
    {
      person = getOnBusNode.getInList.ToArray();
		int num = Random.Range(1,person.Length);
		aa=num;
		for(int i=0; i<num; i++)
		{
			person[i].HandUp();
		}
		HandUpFlag =false;
    }
   }
   void OnTriggerExit(Collider other) {
		if(other.tag == "Player"){
			HandUpFlag =true;
		}
   }
}
