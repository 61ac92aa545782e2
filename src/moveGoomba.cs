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
		float newX;
		UnityEngine.Vector3 newPosition;
		newX = this.transform.position.x + (this.movementSpeed * this.movementDirection * UnityEngine.Time.deltaTime);
		newPosition = this.transform.position;
		newPosition.x = newX;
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
