/*
 * Unity component that only stores a stage number and start type.
 */
using UnityEngine;

public class SelectStageInfo : MonoBehaviour {
    public int stagenum;
	public int starttype;	//0：New，1：つづきから
 
	void Start () {
	    
	}
	
	void Update () {
	
	}
}
