using UnityEngine;

public class RPSConst : MonoBehaviour
{
    /// <summary>
    /// Reference screen size of 1920 by 1080.
    /// </summary>
    public const int scrStdWidth = 1920;
    public const int scrStdHeight = 1080;
    public const int maxRows = 10;
    public const int maxCols = 10;
    public const int enemyNum = 15;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
