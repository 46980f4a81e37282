/*
 * Holds the layout of one read-mind scene in ten element slots: a sprite id, x and y ranges, a
 * depth and a scale for each. The two constructors give the same defaults, one basic element, no
 * random elements, zero ranges and depth, and scale (1.6, 1.6, 0). They differ only in the sprite
 * id: 1 for the default constructor, the given id for the other.
 */
using UnityEngine;

public class MindScene
{
    void Start() { }
    void Update() { }

    public int elementBasicNum;
    public int elementRandomNum;
    public int[] elementSpriteId = new int[10];
    public Vector2[] positionXRange = new Vector2[10];
    public Vector2[] positionYRange = new Vector2[10];
    public float[] positionZ = new float[10];
    public Vector3[] scale = new Vector3[10];
    /// <summary>
    /// The arrays always have ten slots, whatever elementBasicNum and elementRandomNum say.
    /// </summary>
    public MindScene()
    {
        this.elementBasicNum = 1;
        this.elementRandomNum = 0;
        for (int i = 1; i <= 10; i++)
        {
            this.elementSpriteId[i - 1] = 1;
            this.positionXRange[i - 1] = new Vector2(0,0);
            this.positionYRange[i - 1] = new Vector2(0, 0);
            this.positionZ[i - 1] = 0F;
            this.scale[i - 1] = new Vector3(1.6F, 1.6F);
        }
    }
    public MindScene(int spriteId)
    {
        this.elementBasicNum = 1;
        this.elementRandomNum = 0;
        for (int i = 1; i <= 10; i++)
        {
            this.elementSpriteId[i - 1] = spriteId;
            this.positionXRange[i - 1] = new Vector2(0, 0);
            this.positionYRange[i - 1] = new Vector2(0, 0);
            this.positionZ[i - 1] = 0F;
            this.scale[i - 1] = new Vector3(1.6F, 1.6F);
        }
    }
}
