[System.Serializable]
public class invisibleChanger : UnityEngine.MonoBehaviour
{
	public bool invisiLevel;
	public virtual void Update()
	{
		bool isInvisible = true;
		// Runs every frame, so the flag can be toggled while playing.
		if (invisiLevel == isInvisible)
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
