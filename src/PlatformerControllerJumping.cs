[System.Serializable]
public class PlatformerControllerJumping
{
	public bool enabled = true;

	// Jump height from the ground, and how much higher holding Jump takes it.
	public float height = 1.0f;
	public float extraHeight = 1.0f;
	// Running adds |momentum| / 1.2 * speedBoost to the held-jump height.
	public float speedBoost = 2.0f;

	// No new jump until repeatTime after the last; a press counts until timeout before landing.
	public float repeatTime = 0.05f;
	public float timeout = 0.15f;

	public bool jumping = false;
	public bool reachedApex = false;

	public float lastButtonTime = -10.0f;
	public float lastTime = -1.0f;
	public float lastStartHeight = 0.0f;
}
