/*
 * Handles the Escape key by scene state. On the title it quits the application. From the author
 * info it returns to the title. In walk, showstory or fight it toggles the pause menu, or closes
 * the help menu first if that is open. Other states ignore the key.
 */
using UnityEngine;

public class Quitgame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameStatus.currentSceneState == GameStatus.sceneState.title)
            {
                Application.Quit();
            }
            else if (GameStatus.currentSceneState == GameStatus.sceneState.authorinfo)
            {
                GameStatus.currentSceneState = GameStatus.sceneState.title;
            }
            else if (GameStatus.currentSceneState == GameStatus.sceneState.walk || GameStatus.currentSceneState == GameStatus.sceneState.showstory || GameStatus.currentSceneState == GameStatus.sceneState.fight)
            {
                // While help is open, Escape closes only the help menu and leaves the pause state
                // as it was.
                if (!GameStatus.isOnHelpMenu)
                {
                    GameStatus.isOnPauseMenu=!GameStatus.isOnPauseMenu; 
                }
                else
                {
                    GameStatus.isOnHelpMenu = false;
                }
            }
        }
    }
}
