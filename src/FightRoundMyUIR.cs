using UnityEngine;

/// <summary>
/// Shows the player's choice-1 icon while the round result is locked on screen.
/// </summary>
public class FightRoundMyUIR : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.showRoundResultLocked && GameStatus.playerChoice == 1){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f); 
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
	}
}
