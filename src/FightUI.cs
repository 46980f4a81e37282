/*
 * Shows or hides twelve button sprites by scene state. In a fight or a fight story, buttons 1 to 8
 * are shown, and buttons 9 to 12 only when GameStatus.isInWindows. All are hidden in other states.
 * During a fight, a single held or moving touch in the bottom strip highlights one of four buttons
 * in blue.
 */
using UnityEngine;

public class FightUI : MonoBehaviour {

	public GameObject[] btnList = new GameObject[12];

	// Use this for initialization
	void Start () {
		// Every button starts transparent until a state that shows buttons is reached.
		for(int i=1;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.fight){
			for(int i=1;i<=8;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}
			if(GameStatus.isInWindows){
			for(int i=9;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}
			}else{
			for(int i=9;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
			}
			// The strip spans 3% to 30% of screen height and is split into four columns with small
			// gaps between them. For example, a touch at 60% width lies in 0.505 to 0.745 and
			// tints btnList[2]. The white set above is reapplied every frame, so the tint lasts
			// only while the touch is held. A touch in a gap or outside the strip tints nothing.
			if(Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved) && Input.touches[0].position.y/Screen.height>0.03 && Input.touches[0].position.y/Screen.height<0.30 && Input.touches[0].position.x/Screen.width>0  && Input.touches[0].position.x/Screen.width<0.245){
				btnList[0].GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,1f,1f);
			}else if(Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved) && Input.touches[0].position.y/Screen.height>0.03 && Input.touches[0].position.y/Screen.height<0.30 && Input.touches[0].position.x/Screen.width>0.255  && Input.touches[0].position.x/Screen.width<0.495){
				btnList[1].GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,1f,1f);
			}else if(Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved) && Input.touches[0].position.y/Screen.height>0.03 && Input.touches[0].position.y/Screen.height<0.30 && Input.touches[0].position.x/Screen.width>0.505  && Input.touches[0].position.x/Screen.width<0.745){
				btnList[2].GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,1f,1f);
			}else if(Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Stationary || Input.touches[0].phase == TouchPhase.Moved) && Input.touches[0].position.y/Screen.height>0.03 && Input.touches[0].position.y/Screen.height<0.30 && Input.touches[0].position.x/Screen.width>0.755  && Input.touches[0].position.x/Screen.width<0.995){
				btnList[3].GetComponent<SpriteRenderer>().color = new Color(0.5f,0.5f,1f,1f);
			}
		}else if(GameStatus.currentSceneState == GameStatus.sceneState.showstory && MapBank.myMap.storyList[GameStatus.currentStoryId-1].isFightStory){
			for(int i=1;i<=8;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}
			if(GameStatus.isInWindows){
			for(int i=9;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}
			}else{
			for(int i=9;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
			}
		}else{
			// Any other state hides all twelve, including after a fight ends.
			for(int i=1;i<=12;i++){
			btnList[i-1].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
		}
	}
}
