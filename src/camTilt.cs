/// <summary>
/// Each frame places the object at the x of the object named "Mario " plus characterNumber, at
/// fixed yDistance and zDistance, clamped to [xLimitMin, xLimitMax]. It then eases a roll about z
/// toward an angle that grows with that object's PlatformWalker marioMomentum. Start must find the
/// target before Update runs, or mario is null.
/// </summary>
[System.Serializable]
public class camTilt : UnityEngine.MonoBehaviour
{
	public float zDistance;
	public float yDistance;
	public float xLimitMin;
	public float xLimitMax;
	public int characterNumber;
	public UnityEngine.GameObject mario;
	public virtual void Start()
	{
		// op_Addition joins the string and the int, so characterNumber 2 looks up "Mario 2".
		mario = UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Mario ", characterNumber));
	}
	public virtual void Update()
	{
		this.transform.position = new UnityEngine.Vector3(mario.transform.position.x, yDistance, zDistance);
		UnityEngine.Quaternion tilter;
		if (xLimitMin > this.transform.position.x)
		{
			UnityEngine.Vector3 clampedPosition;
			clampedPosition = this.transform.position;
			clampedPosition.x = xLimitMin;
			this.transform.position = clampedPosition;
		}
		if (xLimitMax < this.transform.position.x)
		{
			UnityEngine.Vector3 clampedPosition;
			clampedPosition = this.transform.position;
			clampedPosition.x = xLimitMax;
			this.transform.position = clampedPosition;
		}
		// The roll in degrees is marioMomentum / 1.25 * -90, so a momentum of 0.5 gives -36
		// degrees, leaning against the direction of travel.
		tilter = UnityEngine.Quaternion.Euler(0, 0, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Division", UnityScript.Lang.UnityRuntimeServices.GetProperty(mario.GetComponent("PlatformWalker"), "marioMomentum"), 1.25f), -90)));
		// Slerp by deltaTime * 2 covers a fraction of the remaining angle each frame, so the roll
		// eases in.
		this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, tilter, UnityEngine.Time.deltaTime * 2f);
	}
	public virtual void Main()
	{
	}
}
