[System.Serializable]
public class hitBrick : UnityEngine.MonoBehaviour
{
	public virtual void Main()
	{
		float puller;
		UnityEngine.Vector3 pulledPosition;
		// Moves this object one world unit toward negative x.
		puller = this.transform.position.x - 1;
		pulledPosition = this.transform.position;
		pulledPosition.x = puller;
		this.transform.position = pulledPosition;
	}
}
