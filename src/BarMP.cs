/*
 * Draws the MP bar, visible only in the fight, walk, fightround and readmind states or during a
 * fight story, since && binds before ||. Its width is playerMP/playerMPMAX times stdWidth. On
 * mpBarChangeStart, it animates from the old value to the new one at six MP per second.
 */
using UnityEngine;

public class BarMP : MonoBehaviour {

	private bool isTransing;
	private float CD;
	private int deltaHP;

	private float stdWidth = 0.426f;

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.fight || GameStatus.currentSceneState == GameStatus.sceneState.walk || GameStatus.currentSceneState == GameStatus.sceneState.fightround || GameStatus.currentSceneState == GameStatus.sceneState.readmind || GameStatus.currentSceneState == GameStatus.sceneState.showstory && MapBank.myMap.storyList[GameStatus.currentStoryId-1].isFightStory){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		if(isTransing){
			CD -= Time.deltaTime;
			if(CD > 0 ){
				// The drawn value lags the target by 6*CD in the direction of the change. For
				// example, MP going from 10 to 16 gives deltaHP 6 and CD 1, so drawing starts at
				// 10 and reaches 16.
				this.gameObject.transform.localScale = new Vector3((GameStatus.playerMP-deltaHP*CD*6f/Mathf.Abs(deltaHP))*stdWidth/GameStatus.playerMPMAX, 0.3f, 1f);
			}else{
				this.gameObject.transform.localScale = new Vector3(GameStatus.playerMP*stdWidth/GameStatus.playerMPMAX, 0.3f, 1f);
			CD = 0;
			isTransing = false;
			}
		}else if(GameStatus.mpBarChangeStart){
			deltaHP = GameStatus.playerMP - GameStatus.previousMP;
			// A zero change gives CD 0, so the next frame goes straight to the final branch and
			// never divides by zero.
			CD = Mathf.Abs(deltaHP)/6f;
			isTransing = true;
			GameStatus.mpBarChangeStart = false;
		}else{
		this.gameObject.transform.localScale = new Vector3(GameStatus.playerMP*stdWidth/GameStatus.playerMPMAX, 0.3f, 1f);
		}
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
	}
}
