/*
 * Moves the tip sprite into view at game over. Outside gameover it waits at y -5.6. On
 * gameOverStart, a 1.5-second timer leaves it in place for 1.2 seconds, then slides it to y -2.6.
 */
using UnityEngine;

public class GameOverTipsUI : MonoBehaviour {

	private float CD;
	private bool isShowingGameOver;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.gameover){
			if(!isShowingGameOver){
			if(GameStatus.gameOverStart){
				CD = 1.5f;
				isShowingGameOver = true;
				}
			}else{
				CD -= Time.deltaTime;
				if(CD<0.3f && CD>=0f){
					// At CD 0.3 this gives about -3.35. The offset shrinks with the square of CD
					// and reaches -2.6 at 0.
					this.gameObject.transform.localPosition = new Vector3(-2.1f, -2.6f-8.335f*CD*CD, 0f);
				}else if(CD<0f){
						this.gameObject.transform.localPosition = new Vector3(-2.1f, -2.6f, 0f);
					isShowingGameOver = false;
				}
			}
	
		}else{
			this.gameObject.transform.localPosition = new Vector3(-2.1f, -5.6f, 0f);
		}
	}
}
