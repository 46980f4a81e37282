/*
 * Switches wall objects between layers 1 and 13 when GameStatus flags request it. Hiding puts
 * elements 1 to 7 on layer 1 and elements 8 and 9 on layer 13. Resetting swaps them back, and each
 * request flag is cleared once handled.
 */
using UnityEngine;

public class AirwallManager : MonoBehaviour {

	public GameObject[] airwallList = new GameObject[10];

	// Use this for initialization
	void Start () {
		airwallList[8].layer = 1;
		airwallList[9].layer = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.airwallHideStart){
			for(int i=2;i<=8;i++){
				airwallList[i-1].layer = 1;
			}
			airwallList[8].layer = 13;
			airwallList[9].layer = 13;
			GameStatus.airwallHideStart = false;
			GameStatus.airwallHasHidden = true;
		}
		if(GameStatus.airwallResetStart){
			for(int i=2;i<=8;i++){
				airwallList[i-1].layer = 13;
			}
			airwallList[8].layer = 1;
			airwallList[9].layer = 1;
			GameStatus.airwallResetStart = false;
			GameStatus.airwallHasHidden = false;
		}
	}
}
