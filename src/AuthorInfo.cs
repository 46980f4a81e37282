using UnityEngine;

/// <summary>
/// Shows the sprite fully only while the scene state is authorinfo, and hides it in every other
/// state.
/// </summary>
public class AuthorInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(GameStatus.currentSceneState == GameStatus.sceneState.authorinfo){
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		}else{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}

	}
}
