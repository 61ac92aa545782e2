/// <summary>
/// Sets the global Time.timeScale to ah every frame, so a timeScale change from any other script
/// lasts only until this Update runs.
/// </summary>
[System.Serializable]
public class timeChanger : UnityEngine.MonoBehaviour
{
	public float ah;
	public virtual void Update()
	{
		UnityEngine.Time.timeScale = ah;
	}
	public virtual void Main()
	{
	}
}
