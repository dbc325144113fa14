/*
 * Builds the next grid row into arrNextBlockInfo, one entry per column, on each CalcNextLine call.
 * Each row fills only the current theme's band of columns. After a group of rows the theme
 * switches to a next theme chosen earlier, whose band is clamped to share at least one column with
 * the current one. A single path column zigzags inside the band and, near the end of a group, is
 * steered toward the next band. Off-path cells may be hidden, with a chance that grows as
 * ReduceRandEmptyBlockRange is called. Create runs once, then ReadyToPlay before each game. The
 * multiUseIndex and sb scratch fields are shared by all the methods.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public enum DMBlockThemeType
{
    Asphalt,
    Bridge,
    Field,
    Sand,
    Soil,
    End,
    None
}

public class DMPlayBlockThemeHelper : MonoBehaviour
{
    /// <summary>
    /// Rewritten on every CalcNextLine, so callers copy entries out before the next row is built.
    /// </summary>
    public DMPlayBlockInfo[] arrNextBlockInfo { get; private set; }

    private DMBlockThemeType currThemeType;
    private DMBlockThemeType nextThemeType;
    private Dictionary<DMBlockThemeType, int> dicSpriteCountPerTheme;
    private Dictionary<DMBlockThemeType, int> dicColCountPerTheme;
    private int currThemeStartColIndex;
    private int nextThemeStartColIndex;
    private string currThemeName;
    
    private int MaxGroupBlockRowCount = 26;
    private int StartGroupBlockRowCount = 11;
    private int themeGroupBlockRowCount;
    private int indexOfAppearGroup;

    private bool pathDirLeft = true;
    private int lastPathColIndex;

    private int RandEmptyBlockRangeMax = 10;
    private int RandEmptyBlockRangeMin = 2;
    private int randEmptyBlockRange = 10;

    private int multiUseIndex;
    private int multiUseRandInt;
    private StringBuilder sb;

    public void Create()
    {
        sb = new StringBuilder();
        
        arrNextBlockInfo = new DMPlayBlockInfo[DMGameManager.BlockColCount];
        for (multiUseIndex = 0; multiUseIndex < arrNextBlockInfo.Length; multiUseIndex++)
            arrNextBlockInfo[multiUseIndex] = new DMPlayBlockInfo();

        dicSpriteCountPerTheme = new Dictionary<DMBlockThemeType, int>(5);
        // Enumerates Asphalt through Soil (End excluded) and counts each theme's consecutive
        // sprite variants, which later bounds the random pick.
        for (DMBlockThemeType blockType = DMBlockThemeType.Asphalt; blockType < DMBlockThemeType.End; blockType++)
        {
            multiUseIndex = 0;
            while (true)
            {
                sb.Length = 0;
                sb.AppendFormat("block-{0}_0{1}", blockType.ToString().ToLower(), multiUseIndex);
                if (DMRenderManager.Instance.dicCommonSprite.ContainsKey(sb.ToString()))
                    multiUseIndex += 1;
                else
                    break;
            }
            dicSpriteCountPerTheme[blockType] = multiUseIndex;
        }

        // Band width in columns for each theme.
        dicColCountPerTheme = new Dictionary<DMBlockThemeType, int>(5);
        dicColCountPerTheme[DMBlockThemeType.Asphalt] = 7;
        dicColCountPerTheme[DMBlockThemeType.Bridge] = 3;
        dicColCountPerTheme[DMBlockThemeType.Field] = 7;
        dicColCountPerTheme[DMBlockThemeType.Sand] = 5;
        dicColCountPerTheme[DMBlockThemeType.Soil] = 6;
    }

    public void ReadyToPlay()
    {
        // The first group is built with a limit of 11 instead of the later 26.
        themeGroupBlockRowCount = StartGroupBlockRowCount;
        currThemeType = DMBlockThemeType.Bridge;
        currThemeName = currThemeType.ToString().ToLower();
        // Centres the starting Bridge band; with 7 columns it covers columns 2 to 4.
        currThemeStartColIndex = (DMGameManager.BlockColCount - dicColCountPerTheme[currThemeType]) / 2;
        InitNextThemeTypeInfo();

        randEmptyBlockRange = RandEmptyBlockRangeMax;

        // Leaves the index at 4; CalcPathIndex moves it one column before the first row uses it.
        lastPathColIndex = 3;
        lastPathColIndex++;
    }

    private void InitNextThemeTypeInfo()
    {
        indexOfAppearGroup = 0;
        // A repeat of the current theme moves to the next enum value, wrapping from End back to
        // Asphalt.
        nextThemeType = (DMBlockThemeType)Random.Range(0, (int)DMBlockThemeType.End);
        if (nextThemeType == currThemeType)
        {
            nextThemeType += 1;
            if (nextThemeType == DMBlockThemeType.End)
                nextThemeType = DMBlockThemeType.Asphalt;
        }

        // Picks a start from 0 to BlockColCount minus width, so the band fits.
        nextThemeStartColIndex = Random.Range(0, DMGameManager.BlockColCount - dicColCountPerTheme[nextThemeType] + 1);
        // Clamping keeps the bands overlapping; e.g. with 12 columns, current band 2 to 4 and a
        // Sand start of 8, the start becomes 4 and Sand covers 4 to 8.
        if (nextThemeStartColIndex > currThemeStartColIndex + dicColCountPerTheme[currThemeType] - 1)
        {
            nextThemeStartColIndex = currThemeStartColIndex + dicColCountPerTheme[currThemeType] - 1;
        } else if (nextThemeStartColIndex + dicColCountPerTheme[nextThemeType] - 1 < currThemeStartColIndex)
        {
            nextThemeStartColIndex = currThemeStartColIndex - (dicColCountPerTheme[nextThemeType] - 1);
        }
    }

    /// <summary>
    /// Hidden cells come at a rate of 1 in randEmptyBlockRange, which goes from 1 in 10 down to 1
    /// in 2.
    /// </summary>
    public void ReduceRandEmptyBlockRange()
    {
        randEmptyBlockRange--;
        if (randEmptyBlockRange < RandEmptyBlockRangeMin)
            randEmptyBlockRange = RandEmptyBlockRangeMin;
    }

    /// <summary>
    /// The order is clear, sprites and NPCs, path step, visibility, then a possible theme switch.
    /// With false every band cell is visible and no item is placed.
    /// </summary>
    public void CalcNextLine(bool addRandomEmptyBlock)
    {
        for (multiUseIndex = 0; multiUseIndex < DMGameManager.BlockColCount; multiUseIndex++)
            arrNextBlockInfo[multiUseIndex].SetEmpty();

        switch (currThemeType)
        {
            case DMBlockThemeType.Asphalt:
                SetLineAsphalt();
                break;
            default:
                SetLineBlockSprite(currThemeName, dicSpriteCountPerTheme[currThemeType]);
                break;
        }

        CalcPathIndex();
        if (addRandomEmptyBlock)
            CalcEmptyBlocks();
        else
            CalcInitBlocks();

        // The switch comes after this row is built. indexOfAppearGroup restarts at 0 and is then
        // raised to 1, so the first group has rows 0 to 11 (12 rows) and each later group has rows
        // 1 to 26 (26 rows).
        if (indexOfAppearGroup >= themeGroupBlockRowCount)
        {
            themeGroupBlockRowCount = MaxGroupBlockRowCount;
            currThemeType = nextThemeType;
            currThemeName = currThemeType.ToString().ToLower();
            currThemeStartColIndex = nextThemeStartColIndex;
            InitNextThemeTypeInfo();
        }

        indexOfAppearGroup++;
    }

    private void CalcPathIndex()
    {
        // In the group's last (width minus 1) rows the direction points at the middle of the next
        // band. The step then bounces off the band edges: with band 2 to 4 and the path at 4
        // heading right, it goes to 5, back to 3, and turns left.
        if (indexOfAppearGroup > themeGroupBlockRowCount - (dicColCountPerTheme[currThemeType] - 1))
            pathDirLeft = lastPathColIndex < nextThemeStartColIndex + dicColCountPerTheme[nextThemeType] / 2 ? false : true;

        if (!pathDirLeft)
        {
            lastPathColIndex++;
            if (lastPathColIndex > currThemeStartColIndex + dicColCountPerTheme[currThemeType] - 1)
            {
                lastPathColIndex -= 2;
                pathDirLeft = !pathDirLeft;
            }
        }
        else
        {
            lastPathColIndex--;
            if (lastPathColIndex < currThemeStartColIndex)
            {
                lastPathColIndex += 2;
                pathDirLeft = !pathDirLeft;
            }
        }
    }

    /// <summary>
    /// All band cells are visible, and only the path column is flagged.
    /// </summary>
    private void CalcInitBlocks()
    {
        for (multiUseIndex = currThemeStartColIndex; multiUseIndex < currThemeStartColIndex + dicColCountPerTheme[currThemeType]; multiUseIndex++)
        {
            arrNextBlockInfo[multiUseIndex].themeType = currThemeType;
            arrNextBlockInfo[multiUseIndex].visible = true;
            if (multiUseIndex == lastPathColIndex)
                arrNextBlockInfo[multiUseIndex].isPath = true;
            else
                arrNextBlockInfo[multiUseIndex].isPath = false;
        }
    }

    /// <summary>
    /// The path cell is always visible and may receive the item, which takes the place of any NPC
    /// there. Other cells are hidden one time in randEmptyBlockRange (e.g. a 0 from Random.Range(0,
    /// 10)), and their NPC goes back to the container.
    /// </summary>
    private void CalcEmptyBlocks()
    {
        for (multiUseIndex = currThemeStartColIndex; multiUseIndex < currThemeStartColIndex + dicColCountPerTheme[currThemeType]; multiUseIndex++)
        {
            arrNextBlockInfo[multiUseIndex].themeType = currThemeType;
            if (multiUseIndex == lastPathColIndex)
            {
                arrNextBlockInfo[multiUseIndex].isPath = true;
                arrNextBlockInfo[multiUseIndex].visible = true;

                if (DMPlayBlockItem.Instance.NeedShowNow())
                {
                    arrNextBlockInfo[multiUseIndex].hasBlockItem = true;
                    if (arrNextBlockInfo[multiUseIndex].npc != null)
                    {
                        DMPlayNPCFixedOnBlockContainer.Instance.ReturnNPC(arrNextBlockInfo[multiUseIndex].npc);
                        arrNextBlockInfo[multiUseIndex].npc = null;
                    }
                }
            }
            else
            {
                arrNextBlockInfo[multiUseIndex].isPath = false;
                multiUseRandInt = Random.Range(0, randEmptyBlockRange);
                if (multiUseRandInt == 0)
                {
                    arrNextBlockInfo[multiUseIndex].visible = false;
                    if (arrNextBlockInfo[multiUseIndex].npc != null)
                    {
                        DMPlayNPCFixedOnBlockContainer.Instance.ReturnNPC(arrNextBlockInfo[multiUseIndex].npc);
                        arrNextBlockInfo[multiUseIndex].npc = null;
                    }
                }
                else
                {
                    arrNextBlockInfo[multiUseIndex].visible = true;
                }
            }
        }
    }

    /// <summary>
    /// Each band cell gets a random variant from 0 to count minus 1, and an NPC with a 1 in
    /// RandRange chance, passing -1.
    /// </summary>
    private void SetLineBlockSprite(string strBlockType, int count)
    {
        for (multiUseIndex = currThemeStartColIndex; multiUseIndex < currThemeStartColIndex + dicColCountPerTheme[currThemeType]; multiUseIndex++)
        {
            sb.Length = 0;
            sb.AppendFormat("block-{0}_0{1}", strBlockType, Random.Range(0, count));
            arrNextBlockInfo[multiUseIndex].sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];

            arrNextBlockInfo[multiUseIndex].npc = Random.Range(0, DMPlayNPCFixedOnBlockContainer.RandRange) == 0 ? DMPlayNPCFixedOnBlockContainer.Instance.GetNPC(currThemeType, -1) : null;
        }
    }

    /// <summary>
    /// Uses the 7-column asphalt layout. Offset 3 gets variants 3 to 5, offsets 1 to 5 otherwise
    /// get 0 to 2 with NPC argument 0, and offsets 0 and 6 get 6 to 8 with argument 1.
    /// </summary>
    private void SetLineAsphalt()
    {
        int asphaleCount = dicColCountPerTheme[DMBlockThemeType.Asphalt];
        for (multiUseIndex = currThemeStartColIndex; multiUseIndex < currThemeStartColIndex + dicColCountPerTheme[currThemeType]; multiUseIndex++)
        {
            sb.Length = 0;
            if (multiUseIndex - currThemeStartColIndex == asphaleCount / 2)
            {
                sb.AppendFormat("block-asphalt_0{0}", Random.Range(3, 6));
            }
            else if (multiUseIndex - currThemeStartColIndex <= asphaleCount / 2 + 2 && multiUseIndex - currThemeStartColIndex >= asphaleCount / 2 - 2)
            {
                sb.AppendFormat("block-asphalt_0{0}", Random.Range(0, 3));
                arrNextBlockInfo[multiUseIndex].npc = Random.Range(0, DMPlayNPCFixedOnBlockContainer.RandRange) == 0 ? DMPlayNPCFixedOnBlockContainer.Instance.GetNPC(currThemeType, 0) : null;
            }
            else
            {
                sb.AppendFormat("block-asphalt_0{0}", Random.Range(6, 9));
                arrNextBlockInfo[multiUseIndex].npc = Random.Range(0, DMPlayNPCFixedOnBlockContainer.RandRange) == 0 ? DMPlayNPCFixedOnBlockContainer.Instance.GetNPC(currThemeType, 1) : null;
            }
            arrNextBlockInfo[multiUseIndex].sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];
        }
    }
}
