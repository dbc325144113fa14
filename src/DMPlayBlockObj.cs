/*
 * One cell of the play grid. Create places and scales it under a parent once and records its
 * column and default alpha. SetBlockInfo then copies in a DMPlayBlockInfo, applying sprite, tint,
 * visibility and rotation, and moves any attached NPC or the block item onto the cell. The other
 * methods edit that local copy when the hero steps on the cell, when items fill or reveal it, or
 * when its NPC or item is released.
 */
using UnityEngine;

public class DMPlayBlockObj : MonoBehaviour
{
    public int colIndex { get; private set; }

    private Transform transform;
    private SpriteRenderer renderer;
    private float defaultAlpha;
    private Color renderColor;
    private DMPlayBlockInfo blockInfo;

    private Vector3 vec3EulerAngles = Vector3.zero;

    public void Create(Transform parentTrans, Vector3 vec3Pos, int col, float objScale, float alpha)
    {
        transform = base.transform;
        transform.parent = parentTrans;
        renderer = base.GetComponent<Renderer>() as SpriteRenderer;
        renderer.sprite = null;
        transform.localPosition = vec3Pos;
        transform.localScale = new Vector3(objScale, objScale, 1f);

        this.colIndex = col;
        this.defaultAlpha = alpha;
        renderer.color = renderColor = new Color(1f, 1f, 1f, alpha);
    }

    public DMPlayBlockInfo GetBlockInfo()
    {
        return blockInfo;
    }

    /// <summary>
    /// The struct is copied, so later edits here do not change the caller's array.
    /// </summary>
    public void SetBlockInfo(DMPlayBlockInfo _blockInfo)
    {
        this.blockInfo = _blockInfo;
        renderer.sprite = blockInfo.sprite;
        renderColor = blockInfo.color;
        // Alpha comes only from visibility: 0 when hidden, defaultAlpha otherwise, whatever alpha
        // the info's color had.
        if (!blockInfo.visible)
            renderColor.a = 0f;
        else
            renderColor.a = defaultAlpha;
        renderer.color = renderColor;

        switch (blockInfo.themeType)
        {
            case DMBlockThemeType.Asphalt:
            case DMBlockThemeType.Bridge:
                vec3EulerAngles.z = 0f;
                break;
            default:
                // The other themes get a random quarter turn of 0, 90, 180 or 270 degrees.
                vec3EulerAngles.z = Random.Range(0, 4) * 90f;
                break;
        }
        transform.eulerAngles = vec3EulerAngles;

        // The NPC and item get the block's alpha, so they vanish with a hidden block.
        if (blockInfo.npc != null)
            blockInfo.npc.SetProp(transform.localPosition, renderColor.a);
        if (blockInfo.hasBlockItem)
            DMPlayBlockItem.Instance.SetProp(transform.localPosition, renderColor.a);
    }

    public bool IsEmpty()
    {
        if (blockInfo.sprite == null || !blockInfo.visible)
            return true;
        else
            return false;
    }

    public void HeroStepThis()
    {
        // The flag stays set only when UseThisItem returns true, which is the Chip case.
        if (blockInfo.hasBlockItem)
            blockInfo.hasBlockItem = DMPlayBlockItem.Instance.UseThisItem();
    }



    public float GetPosX()
    {
        return transform.localPosition.x;
    }

    public void EmptyNPC()
    {
        if (blockInfo.npc != null)
        {
            DMPlayNPCFixedOnBlockContainer.Instance.ReturnNPC(blockInfo.npc);
            blockInfo.npc = null;
        }
    }

    public void EmptyBlockItem()
    {
        if (blockInfo.hasBlockItem)
        {
            DMPlayBlockItem.Instance.Init();
            blockInfo.hasBlockItem = false;
        }
    }


    public void ItemFillBlock()
    {
        // Only cells with a sprite are revealed, and their existing tint is kept.
        if (renderer.sprite != null)
        {
            renderColor.a = defaultAlpha;
            renderer.color = renderColor;
            blockInfo.visible = true;
        }
    }
    public void ItemShowPath()
    {
        if (blockInfo.isPath)
        {
            // Path tint keeps red at 1 and lowers green and blue by defaultAlpha; e.g. 0.6 gives
            // (1, 0.4, 0.4, 0.6).
            blockInfo.color = new Color(1f, 1f - defaultAlpha, 1f - defaultAlpha, defaultAlpha);
            renderer.color = renderColor = blockInfo.color;
        }
    }
}
