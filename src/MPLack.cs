/*
 * Plays a 2-second pop-up each time GameStatus.isLackingMP is set, then clears that flag so one
 * request plays once. In the first 0.5 s the sprite rises from y -0.2 to -0.1 and fades in. It
 * holds for 0.5 s, then over the last second it rises from -0.1 to 0 and fades out.
 */
using UnityEngine;

public class MPLack : MonoBehaviour {
    private float CD;
    private bool isTransing;
	// Use this for initialization
	void Start () {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        this.gameObject.transform.localPosition = new Vector3(0, -0.2F, 2);
	}
	
	// Update is called once per frame
	void Update () {
	    // A new request restarts the timer even in the middle of a pop-up.
	    if(GameStatus.isLackingMP)
        {
            isTransing = true;
            CD = 2F;
            GameStatus.isLackingMP = false;
            this.gameObject.transform.localPosition = new Vector3(0, -0.2F, 2);//出现后位置先移动一点
        }
        if(isTransing)
        {
            CD -= Time.deltaTime;
            if(CD>1.5F)//移动
            {
                // Elapsed time is 2 minus CD; at CD 1.75, y is -0.2 + 0.2 × 0.25 = -0.15 and alpha
                // is 0.25 × 2 = 0.5.
                this.gameObject.transform.localPosition = new Vector3(0, -0.2F + 0.2F * (2F - CD), 2);
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (2F - CD) * 2);
            }
            else if(CD>1F)//静止
            {
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else if(CD>0F)//消失
            {
                // Over the last second y rises from -0.1 to 0 while alpha tracks CD down to 0.
                this.gameObject.transform.localPosition = new Vector3(0,-0.1F + 0.1F * (1F-CD), 2);
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, CD);
            }
            else
            {
                // Forces full transparency, because the last frame may have left a small alpha.
                this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                CD = 0F;
                isTransing = false;
            }
        }
	}
}
