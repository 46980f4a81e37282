using UnityEngine;

/// <summary>
/// Shows this sprite only on the title screen in windowed mode.
/// </summary>
public class TitleTipsShowing : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(GameStatus.currentSceneState == GameStatus.sceneState.title && GameStatus.isInWindows == true)
		{
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,1);
		}else
		{
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,0);	
		}
	}
}
