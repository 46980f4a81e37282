/*
 * Shows one of two help pages while GameStatus.isOnHelpMenu is set, chosen by scene state, and
 * hides both otherwise. A page is hidden by a fully transparent black tint and shown by an opaque
 * white one.
 */
using UnityEngine;

public class HelpMenu : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the page used outside battle, and index 1 is the page used in battle; both must
    /// be assigned.
    /// </summary>
    public GameObject[] helpmenuList = new GameObject[2];
    // Use this for initialization
    void Start()
    {
        for (int i = 1; i <= 2; i++)
        {
            helpmenuList[0].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            helpmenuList[1].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStatus.isOnHelpMenu)
        {
            // The fight and fightround states show page 1, and every other state shows page 0.
            if (GameStatus.currentSceneState == GameStatus.sceneState.fight || GameStatus.currentSceneState == GameStatus.sceneState.fightround)
            {
                helpmenuList[0].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
                helpmenuList[1].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                helpmenuList[0].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                helpmenuList[1].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            }
        }
        else
        {
            helpmenuList[0].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            helpmenuList[1].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }
    }
}
