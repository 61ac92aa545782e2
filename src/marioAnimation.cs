/// <summary>
/// Chooses a sprite-sheet cell each frame from the parent's PlatformWalker state, then sets the
/// material's texture offset and scale to show it. Update checks the states in priority order:
/// dead, jumping, skidding, fast run, slow run and standing. SetSpriteAnimation turns time, fps and
/// a cell count into a position on an 8 by 4 grid, and GetMarioTurn supplies the row for the
/// facing.
/// </summary>
[System.Serializable]
public class marioAnimation : UnityEngine.MonoBehaviour
{
	public int colCount;
	public int rowCount;
	public int rowNumber;
	public int colNumber;
	public int totalCells;
	public int fps;
	public UnityEngine.Vector2 offset;
	public int marioTurn;
	/// <summary>
	/// These defaults only set the fields; SetSpriteAnimation uses its own parameters of the same
	/// names.
	/// </summary>
	public marioAnimation()
	{
		this.colCount = 4;
		this.rowCount = 4;
	}
	public virtual void Update()
	{
		UnityEngine.GameObject mario;
		mario = this.transform.parent.gameObject;
		// The dead and jumping poses use the stored marioTurn rather than calling GetMarioTurn, so
		// they keep the facing from the last grounded frame.
		if (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioDead)
		{
			this.SetSpriteAnimation(8, 4, this.marioTurn, 7, 1, 1);
		}
		else
		{
			if (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioJumping)
			{
				this.SetSpriteAnimation(8, 4, this.marioTurn, 6, 1, 1);
			}
			else
			{
				// Momentum and marioButton with opposite signs picks the skid cell, row 0 here and
				// row 1 in the mirrored case.
				if ((((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioMomentum > 0) && (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioButton < 0))
				{
					this.SetSpriteAnimation(8, 4, 0, 5, 1, 1);
				}
				else
				{
					if ((((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioMomentum < 0) && (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioButton > 0))
					{
						this.SetSpriteAnimation(8, 4, 1, 5, 1, 1);
					}
					else
					{
						// Above 0.7 the 4-cell run cycles at 20 fps, between 0.03 and 0.7 at 15
						// fps, and otherwise a single standing cell shows.
						if ((UnityEngine.Mathf.Abs(((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioMomentum) > 0.7f))
						{
							this.SetSpriteAnimation(8, 4, this.GetMarioTurn(), 1, 4, 20);
						}
						else
						{
							if ((UnityEngine.Mathf.Abs(((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioMomentum) > 0.03f))
							{
								this.SetSpriteAnimation(8, 4, this.GetMarioTurn(), 1, 4, 15);
							}
							else
							{
								this.SetSpriteAnimation(8, 4, this.GetMarioTurn(), 0, 1, 1);
							}
						}
					}
				}
			}
		}
	}
	public virtual int GetMarioTurn()
	{
		UnityEngine.GameObject mario;
		// This reads the Player-tagged object, not the parent used in Update; a marioDirection of
		// zero leaves marioTurn as it was.
		mario = UnityEngine.GameObject.FindWithTag("Player");
		if (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioDirection > 0)
		{
			this.marioTurn = 0;
		}
		if (((PlatformWalker) mario.GetComponent(typeof(PlatformWalker))).marioDirection < 0)
		{
			this.marioTurn = 1;
		}
		return this.marioTurn;
	}
	public virtual void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{
		int index;
		UnityEngine.Vector2 size;
		int u;
		int v;
		// Example with grid 8 by 4, rowNumber 0, colNumber 1, 4 cells at 20 fps and time 1.3:
		// index 26 % 4 = 2, size (0.125, 0.25), u 2, v 0, offset (0.375, 0.75).
		index = ((int) (UnityEngine.Time.time * fps));
		index = index % totalCells;
		size = new UnityEngine.Vector2(1f / colCount, 1f / rowCount);
		u = index % colCount;
		v = index / colCount;
		// The y offset is counted down from 1 because texture coordinates start at the bottom, so
		// row 0 is the top strip.
		this.offset = new UnityEngine.Vector2((u + colNumber) * size.x, 1.0f - size.y - ((v + rowNumber) * size.y));
		this.renderer.material.SetTextureOffset("_MainTex", this.offset);
		this.renderer.material.SetTextureScale("_MainTex", size);
	}
	public virtual void Main()
	{
	}
}
