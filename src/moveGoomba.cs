[System.Serializable]
public class moveGoomba : UnityEngine.MonoBehaviour
{
	public float movementSpeed;
	public int movementDirection;
	public float minimum;
	public float maximum;
	public moveGoomba()
	{
		// Starts out moving toward negative x.
		this.movementDirection = -1;
	}
	public virtual void Update()
	{
		UnityEngine.Vector3 newPosition;
		newPosition = this.transform.position;
		newPosition.x = this.transform.position.x + (this.movementSpeed * this.movementDirection * UnityEngine.Time.deltaTime);
		this.transform.position = newPosition;
		// Turns back inward only after stepping outside [minimum, maximum], so it overshoots by one
		// frame's step.
		if (((this.transform.position.x < this.minimum)) || ((this.transform.position.x > this.maximum)))
		{
			this.movementDirection = (this.transform.position.x < this.minimum) ? 1 : -1;
		}
	}
	public virtual void Main()
	{
	}
}
