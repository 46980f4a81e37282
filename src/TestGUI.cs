using UnityEngine;

/// <summary>
/// Counts frames per second and shows a label only on the help menu in windowed mode.
/// </summary>
public class TestGUI : MonoBehaviour
{
	GUIStyle fontstyle = new GUIStyle();
	GUIStyle fontstyle2 = new GUIStyle();
    int fps;
    int previousFrames;
    float CD;

    // Use this for initialization
    void Start()
    {
		// 字体样式初始化
		fontstyle.normal.background = null;        //设置背景填充
		fontstyle.normal.textColor = Color.white;   //设置字体颜色
		fontstyle.fontSize = 40;       //字体大小
		fontstyle2.normal.background = null;        //设置背景填充
		fontstyle2.normal.textColor = Color.black;   //设置字体颜色
		fontstyle2.fontSize = 20;       //字体大小
    }
    
    // Update is called once per frame
    void Update()
    {
		// 时间累加，每过了1秒就重置计算一次每秒帧数
        this.CD += Time.deltaTime;
        if( this.CD >= 1 )
        {
            // Frames counted since the last sample taken about one second ago.
            this.fps = Time.frameCount - this.previousFrames;
            this.previousFrames = Time.frameCount;
            // Subtracting instead of zeroing keeps the overshoot, so sampling does not drift.
            this.CD--;
        }
	}

	void OnGUI()
	{
		// 仅当在窗口模式下才运行
		if( GameStatus.isInWindows == true ) 
		{
			// 只在标题画面运行
			if( GameStatus.isOnHelpMenu == true )
				 GUI.Label(new Rect(1, 1, 100, 20), "PC移植版 2.4.5", this.fontstyle2);
		}
	}
}
