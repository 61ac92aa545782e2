/// <summary>
/// Steps between scene objects named "Level 1" to "Level 30". Releasing V turns off everything
/// under the current level's root and turns on the next level, C steps back, and holding the Escape
/// button quits. The current number is static, so every instance reads and changes the same count.
/// </summary>
[System.Serializable]
public class levelChanger : UnityEngine.MonoBehaviour
{
	[System.NonSerializedAttribute]
	public static int levelNumber = 1;
	public virtual void Update()
	{
		// The bound 30 keeps the incremented number at most 30; at 29, V moves to 30 and further
		// presses do nothing.
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.V) && levelNumber < 30)
		{
			UnityEngine.Debug.Log("Start key released");
			UnityEngine.GameObject level = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level ", levelNumber));
			level.SetActiveRecursively(false);
			// Deactivating recursively and then reactivating only the root leaves the root active
			// with all its children off.
			level.active = true;
			UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Turned off level ", levelNumber));
			levelNumber++;
			level = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level ", levelNumber));
			level.SetActiveRecursively(true);
			UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Turned on level ", levelNumber));
		}
		// Mirrors the V branch in the other direction and stops at Level 1, because the check
		// requires more than 1 before decrementing.
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.C) && levelNumber > 1)
		{
			UnityEngine.Debug.Log("Start key released");
			UnityEngine.GameObject level = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level ", levelNumber));
			level.SetActiveRecursively(false);
			level.active = true;
			UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Turned off level ", levelNumber));
			levelNumber--;
			level = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Level ", levelNumber));
			level.SetActiveRecursively(true);
			UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Turned on level ", levelNumber));
		}
		if (UnityEngine.Input.GetButton("Escape"))
		{
			UnityEngine.Application.Quit();
		}
	}
	public virtual void Main()
	{
	}
}
