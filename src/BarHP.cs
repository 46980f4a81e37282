using UnityEngine;

/// <summary>
/// Only hides the sprite at start; stdWidth is never read.
/// </summary>
public class BarHP : MonoBehaviour {

	private float stdWidth = 0.426f;

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
