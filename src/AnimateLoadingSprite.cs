/*
 * Plays a sprite-sheet animation by moving and scaling the main texture of this object's material
 * every frame. Update passes the public fields to SetSpriteAnimation, which picks the current cell
 * from elapsed time and fps. It then maps that cell to a UV offset inside a grid of colCount by
 * rowCount cells.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateLoadingSprite : MonoBehaviour
{
    public int colCount;

    public int rowCount;

    public int rowNumber;

    public int colNumber;

    public int totalCells;

    public int fps;

    public Vector2 offset;

    public AnimateLoadingSprite()
    {
        this.colCount = 4;
        this.rowCount = 4;
        this.totalCells = 16;
        this.fps = 10;
    }

    public virtual void Update()
    {
        this.SetSpriteAnimation(this.colCount, this.rowCount, this.rowNumber, this.colNumber, this.totalCells, this.fps);
    }

    public virtual void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        int lastIndex;
        // The frame index grows with game time and wraps over totalCells. For example, with fps 10
        // at 2.35 s the index is 23, and 23 % 16 gives cell 7.
        lastIndex = (int)(Time.time * fps);
        lastIndex %= totalCells;
        Vector2 size;
        size = new Vector2((1f / colCount), (1f / rowCount));
        int uIndex;
        uIndex = lastIndex % colCount;
        int vIndex;
        vIndex = lastIndex / colCount;
        // Cells are counted from the top row because V runs upward, so y starts at 1 - size.y and
        // steps down. Cell 7 on a 4x4 sheet has u 3 and v 1, giving offset (0.75, 0.5); colNumber
        // and rowNumber shift the start cell.
        this.offset = new Vector2((float)((uIndex + colNumber) * size.x), (float)(1.0f - size.y - ((vIndex + rowNumber) * size.y)));
        this.renderer.material.SetTextureOffset("_MainTex", this.offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }

}
