using UnityEngine;

/// <summary>
/// Shows this sprite only on the author-info screen; otherwise alpha is 0.
/// </summary>
public class TitleAuthorReturnShowing : MonoBehaviour 
{
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if(GameStatus.currentSceneState == GameStatus.sceneState.authorinfo)
		{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
		else
		{
			this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);	
		}
	}
}
