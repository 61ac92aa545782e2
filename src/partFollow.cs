/// <summary>
/// Copies the position of the object named "Mario " plus characterNumber onto this object every
/// frame. The name is looked up three times per frame, once for each axis, and the lookup throws if
/// no such object exists.
/// </summary>
[System.Serializable]
public class partFollow : UnityEngine.MonoBehaviour
{
	public int characterNumber;
	public virtual void Update()
	{
		this.transform.position = new UnityEngine.Vector3(UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Mario ", characterNumber)).transform.position.x, UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Mario ", characterNumber)).transform.position.y, UnityEngine.GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("Mario ", characterNumber)).transform.position.z);
	}
	public virtual void Main()
	{
	}
}
