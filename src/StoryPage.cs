/// <summary>
/// Holds a pair of picture ids for one story page; the constructor sets both in argument order.
/// </summary>
public class StoryPage
{
	public int picBackId = 0;
	public int picFrontId = 0;
	
	public StoryPage(int a, int b)
	{
		picBackId = a;
		picFrontId = b;
	}
    // Use this for initialization
    void Start()
    {
 
	}

	// Update is called once per frame
	void Update()
    {
 
    }
}
