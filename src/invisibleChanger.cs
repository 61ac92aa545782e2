/// <summary>
/// Shows or hides the renderer of the object named "Level" every frame according to invisiLevel, so
/// a change to the field shows on the next frame.
/// </summary>
[System.Serializable]
public class invisibleChanger : UnityEngine.MonoBehaviour
{
	public bool invisiLevel;
	public virtual void Update()
	{
		if (invisiLevel)
		{
			UnityEngine.GameObject.Find("Level").renderer.enabled = false;
		}
		else
		{
			UnityEngine.GameObject.Find("Level").renderer.enabled = true;
		}
	}
	public virtual void Main()
	{
	}
}
