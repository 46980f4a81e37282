using UnityEngine;

/// <summary>
/// Shows the enemy's round panel only in the fightround state.
/// </summary>
public class FightRoundEnemyUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.fightround){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f); 
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
	}
}
