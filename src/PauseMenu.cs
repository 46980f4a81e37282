using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Colour is written every frame, so this flag alone controls visibility.
        if (GameStatus.isOnPauseMenu)
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            this.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }
    }
}
