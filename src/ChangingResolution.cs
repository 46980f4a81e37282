using UnityEngine;

/// <summary>
/// Shows the sprite during the adjusting scene state and hides it otherwise. Its one-second
/// countdown only runs while adjusting and is not restored here, so the sprite shows for the first
/// second in total.
/// </summary>
public class ChangingResolution : MonoBehaviour{

	private float CD = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.adjusting){
			if(CD > 0){
				CD -= Time.deltaTime;
				this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
			}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
			}
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}
	}

}
