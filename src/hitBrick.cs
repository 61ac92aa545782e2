/// <summary>
/// Main shifts the object one unit toward negative x per call and leaves y and z unchanged.
/// </summary>
[System.Serializable]
public class hitBrick : UnityEngine.MonoBehaviour
{
	public virtual void Main()
	{
		UnityEngine.Vector3 pulledPosition;
		pulledPosition = this.transform.position;
		pulledPosition.x = this.transform.position.x - 1;
		this.transform.position = pulledPosition;
	}
}
