/*
 * Describes game maps as plain data objects rather than components. Map groups the scene, stage
 * and story arrays, and MapBank exposes one static Map instance that other code reads, as
 * MaskTransing does for stage wait times. MapScene is one 10 by 10 tile grid with per-cell flags,
 * function ids, coefficients and events, plus its enemy list.
 */
using UnityEngine;

public partial class Map
{
    void Start() { }
    void Update() { }

    /// <summary>
    /// The counts are stored apart from the arrays and are not checked against their lengths; the
    /// arrays stay null until something assigns them.
    /// </summary>
    public int sceneNum;
    public MapScene[] sceneList;
    public int stageNum;
    public StageInfo[] stageList;
    public int storyNum;
    public StoryInfo[] storyList;
}

public class MapBank
{
    void Start() { }
    void Update() { }

    /// <summary>
    /// Created when MapBank is first used, with all of its arrays still null.
    /// </summary>
    public static Map myMap = new Map();
}

public class MapScene
{
    public int startCoordinateRow;
    public int startCoordinateCol;
    public Vector3 startPosition = new Vector3(0, 0, 0);
    public Quaternion startRotation = new Quaternion(0, 0, 0, 0);
    public GameStatus.faceDirection startFaceDirection = GameStatus.faceDirection.north;
    public bool[,] hasRoom = new bool[10, 10];//是否有这个模型片
    public bool[,] canTurn = new bool[10, 10];//瓷砖格子能不能转向
    public int[,] cellFunctionId = new int[10, 10];
    public int[,] cellCoef = new int[10, 10];
    public bool[,] cellFunctionExist = new bool[10, 10];
    public CellEvent[,] cellEvents = new CellEvent[10, 10];
    //enemies
    public int enemyNum;
    public int[] enemyId = new int[5];

    /// <summary>
    /// Gives each of the 100 cells these defaults: no room, can turn, function 0 with coefficient
    /// 0, function present, and its own new CellEvent. It also sets five enemies, all with id 1.
    /// </summary>
    public MapScene()
    {
        for (int i = 1; i <= 10; i++)
        {
            for (int j = 1; j <= 10; j++)
            {
                this.hasRoom[i - 1, j - 1] = false;
                this.canTurn[i - 1, j - 1] = true;
                this.cellFunctionId[i - 1, j - 1] = 0;
                this.cellCoef[i - 1, j - 1] = 0;
                this.cellFunctionExist[i - 1, j - 1] = true;
                this.cellEvents[i - 1, j - 1] = new CellEvent();
            }
        }
        //怪物数据
        this.enemyNum = 5;
        for (int i = 1; i <= 5; i++)
        {
            this.enemyId[i - 1] = 1;
        }
    }

    void Start() { }
    void Update() { }
}
