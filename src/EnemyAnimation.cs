/*
 * Animates a sprite sheet on this object's material from the linked object's CharacterController
 * velocity. Update picks a row, checking z before x, and SetSpriteAnimation turns elapsed time
 * into a cell offset. linkTurn keeps the last row, so a stopped character keeps facing its last
 * direction.
 */
using System;
using UnityEngine;
[Serializable]
public class EnemyAnimation : MonoBehaviour
{
	public virtual void Update()
	{
		if (((CharacterController)link.GetComponent(typeof(CharacterController))).velocity.z < 0)
		{
			SetSpriteAnimation(2, 4, 0, 0, 2, fps);
			linkTurn = 0;
		}
		else if (((CharacterController)link.GetComponent(typeof(CharacterController))).velocity.z > 0)
		{
			SetSpriteAnimation(2, 4, 2, 0, 2, fps);
			linkTurn = 2;
		}
		else if (((CharacterController)link.GetComponent(typeof(CharacterController))).velocity.x < 0)
		{
			SetSpriteAnimation(2, 4, 1, 0, 2, fps);
			linkTurn = 1;
		}
		else if (((CharacterController)link.GetComponent(typeof(CharacterController))).velocity.x > 0)
		{
			SetSpriteAnimation(2, 4, 3, 0, 2, fps);
			linkTurn = 3;
		}
		else
		{
			SetSpriteAnimation(2, 4, linkTurn, 0, 2, fps);
		}
	}

	public virtual void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells,
										   int fps)
	{
		// Cell from elapsed time: at fps 4 and time 1.3, index is 5, and 5 % 2 gives cell 1.
		int index = (int)(Time.time * fps);
		index = index % totalCells;
		Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		// Y is measured from the top: with four rows, row 2 gives 1 - 0.25 - 0.5 = 0.25.
		offset = new Vector2((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}

	public EnemyAnimation()
	{
		rowCount = 4;
	}

	public int rowCount;
	public int rowNumber;
	public int colNumber;
	public int totalCells;
	public int fps;
	public Vector2 offset;
	public int linkTurn;
	public GameObject link;
}
