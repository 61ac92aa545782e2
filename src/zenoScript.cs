/// <summary>
/// Slows time as the Player-tagged object nears this object's x. Each frame, the time scale and
/// both audio pitches follow the remaining distance divided by 31.2. From x 13.44, it also shrinks
/// the camera's orthographic size and moves camFollow's yDistance toward the player's y. Past x
/// 14.72, it restores normal speed, silences the music and resets the camera. Start must run first
/// so the cached objects exist.
/// </summary>
[System.Serializable]
public class zenoScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject mario;
	public UnityEngine.GameObject music;
	public UnityEngine.GameObject cam;
	public UnityEngine.AudioSource audioEffects;
	public UnityEngine.AudioSource audioMusic;
	public float playerPositionX;
	public float playerPositionY;
	public float goalPosition;
	public float totalDistance;
	public float finalRatio;
	public virtual void Start()
	{
		cam = UnityEngine.GameObject.FindWithTag("MainCamera");
		mario = UnityEngine.GameObject.FindWithTag("Player");
		music = UnityEngine.GameObject.Find("Music");
		audioEffects = (UnityEngine.AudioSource) this.mario.GetComponent(typeof(UnityEngine.AudioSource));
		audioMusic = (UnityEngine.AudioSource) this.music.GetComponent(typeof(UnityEngine.AudioSource));
	}
	public virtual void Update()
	{
		this.playerPositionX = this.mario.transform.position.x;
		this.goalPosition = this.transform.position.x;
		this.totalDistance = this.goalPosition - this.playerPositionX;
		// With the goal at 31.2, a player at 0 gives 1.0001 and a player at 15.6 gives 0.5001; the
		// added 0.0001 keeps the ratio nonzero at exactly the goal x.
		this.finalRatio = (this.totalDistance / 31.2f) + 0.0001f;
		// The cutoff is the fixed 14.72, not goalPosition.
		if (this.playerPositionX > 14.72f)
		{
			UnityEngine.Time.timeScale = 1;
			this.audioEffects.audio.pitch = 1;
			// A pitch of 0 makes the music source silent, while effects return to normal pitch.
			this.audioMusic.audio.pitch = 0;
			Boo.Lang.Runtime.RuntimeServices.SetProperty(cam.GetComponent("Camera"), "orthographicSize", 1.2f);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(cam.GetComponent("camFollow"), "yDistance", 0);
		}
		else
		{
			UnityEngine.Time.timeScale = this.finalRatio;
			this.audioEffects.audio.pitch = this.finalRatio;
			this.audioMusic.audio.pitch = this.finalRatio;
			if (this.mario.transform.position.x >= 13.44f)
			{
				this.playerPositionY = this.mario.transform.position.y;
				// Progress t = (x - 13.44) / (goal - 13.44) shrinks the size from 1.2 at t 0 to
				// 0.08 at t 1; with the goal at 14.72 and x at 14.08, t is 0.5 and the size is
				// 0.64.
				Boo.Lang.Runtime.RuntimeServices.SetProperty(cam.GetComponent("Camera"), "orthographicSize", (1.2f - (1.12f * ((this.playerPositionX - 13.44f) / (this.goalPosition - 13.44f)))));
				// yDistance rises with the same progress, reaching the player's full y at the
				// goal, so the view closes in on the player.
				Boo.Lang.Runtime.RuntimeServices.SetProperty(cam.GetComponent("camFollow"), "yDistance", (0 + (this.playerPositionY * ((this.playerPositionX - 13.44f) / (this.goalPosition - 13.44f)))));
			}
		}
	}
	public virtual void Main()
	{
	}
}
