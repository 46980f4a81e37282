using UnityEngine;

/// <summary>
/// Shows the enemy's choice-3 icon while the round result is locked on screen.
/// </summary>
public class FightRoundEnemyUIS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.showRoundResultLocked && GameStatus.enemyChoice == 3){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f); 
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
	}
}
