/*
 * A value describing one grid cell: its sprite, visibility, tint, theme, path flag, attached NPC
 * and whether it holds the block item.
 */
using UnityEngine;

public struct DMPlayBlockInfo
{
    public Sprite sprite { get; set; }
    public bool isPath { get; set; }
    public bool visible { get; set; }
    public Color color { get; set; }
    public DMBlockThemeType themeType { get; set; }
    public DMPlayNPCFixedOnBlockObj npc { get; set; }
    public bool hasBlockItem { get; set; }

    /// <summary>
    /// Leaves the sprite null, which IsEmpty on the block treats as empty even though visible is
    /// true.
    /// </summary>
    public void SetEmpty()
    {
        this.sprite = null;
        this.isPath = false;
        this.visible = true;
        this.color = Color.white;
        this.themeType = DMBlockThemeType.None;
        this.npc = null;
        this.hasBlockItem = false;
    }
}
