/*
 * Lays out the single-play tutorial page: a description at the top, a tap illustration below it,
 * and a board with two item rows of icons and labels. Every size is derived from the screen width
 * and the given height. Create computes the vertical anchors first, then finds each child by name
 * and places it. It returns the description's y position.
 */
using UnityEngine;

public class DMUITutoSinglePlayContainer : MonoBehaviour {
    public float Create(int height) {
      // Reference
      Transform mainDescTrans = transform.Find("Main Desc");
      Transform tapSpriteTrans = transform.Find("Mobile Tap Sprite");
      Transform itemsTrans = transform.Find("Items");

      // Variables
      int padding = DMUIManager.DefaultPadding;

      // Example used below: Screen.width 1000, height 1800 and padding 20 give a title size of 50,
      // item text 42, top description 150, icon 84 and board height 228.
      int widgetTitleHeight = (int)(Screen.width * 0.05f);
      int widgetItemHeight = (int)(widgetTitleHeight * 0.85f);
      int topDescHeight = widgetTitleHeight * 3;
      int bottomIconSize = widgetItemHeight * 2;
      int bottomBoardHeight = bottomIconSize * 2 + padding * 3;

      // The illustration gets whatever height the other blocks leave: 1800 - 150 - 228 - 50 - 60 =
      // 1312. That is capped at 45% of the screen width, here 450, and the capped value becomes
      // its displayed height.
      int tapSpriteHeight = height - topDescHeight - bottomBoardHeight - widgetTitleHeight - padding * 3;
      int tapSpriteWidth = tapSpriteHeight;
      if (tapSpriteHeight > Screen.width * 0.45f) {
        tapSpriteWidth = (int)(Screen.width * 0.45f);
      }
      int tapSpriteWidthSub = 0;

      float mainDescY = 0;
      float bottomBoardY = 0;
      float mainDescCenterY = 0;
      float playBtnCenterY = 0;
      float topDescY = 0;

      // Anchors in the example: mainDescY 94, bottomBoardY -766, mainDescCenterY -315,
      // playBtnCenterY -540.5 and topDescY 94 + 225 + 150 = 469.
      mainDescY = (height - tapSpriteHeight) * 0.5f - topDescHeight;
      bottomBoardY = -((height - bottomBoardHeight) * 0.5f - padding);
      mainDescCenterY = mainDescY - (tapSpriteWidth + bottomBoardHeight) * 0.5f - widgetTitleHeight - padding;
      playBtnCenterY = (bottomBoardY + mainDescCenterY) * 0.5f;
      topDescY = mainDescY + tapSpriteWidth * 0.5f + topDescHeight;

      // Vars
      Vector3 pos = Vector3.zero;
      UIWidget containerWidget;
      UISprite widget;
      UISpriteData spriteData;
      UILabel label;

      // UI
      // container
      containerWidget = GetComponent<UIWidget>();
      containerWidget.width = Screen.width;
      containerWidget.height = height;
   
      // mainDesc
      label = mainDescTrans.GetComponent<UILabel>();
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.fontSize = widgetTitleHeight;
      label.height = topDescHeight;
      label.spacingY = (int) (widgetTitleHeight * 0.5f);
      label.width = Screen.width - padding;
      pos.x = 0;
      pos.y = topDescY;
      mainDescTrans.localPosition = pos;

      // tapSprite
      widget = tapSpriteTrans.GetComponent<UISprite>();
      spriteData = widget.GetAtlasSprite();
      // Width follows the atlas aspect ratio at the chosen height.
      tapSpriteWidthSub = (int)((float)(tapSpriteWidth * spriteData.width) / spriteData.height);
      widget.height = tapSpriteWidth;
      widget.width = tapSpriteWidthSub;
      pos.x = 0;
      pos.y = mainDescY;
      tapSpriteTrans.localPosition = pos;

      // bottomBoard
      Transform itemNameTrans = itemsTrans.Find("Item Label");
      Transform iceIconTrans = itemsTrans.Find("Ice Icon");
      Transform iceLabelTrans = itemsTrans.Find("Ice Label");
      Transform fillIconTrans = itemsTrans.Find("Fill Icon");
      Transform fillLabelTrans = itemsTrans.Find("Fill Label");

      // Var
      int itemPadding = (int)(padding * 0.5f);
      int itemWidth = Screen.width - padding * 2;
      int itemInfoWidth = itemWidth - bottomIconSize - padding - itemPadding * 2;
      float itemIconX = -(itemWidth - bottomIconSize) * 0.5f + padding;
      float itemInfoX = itemIconX + bottomIconSize * 0.5f + itemPadding;
      // UI
      widget = itemsTrans.GetComponent<UISprite>();
      widget.width = itemWidth;
      widget.height = bottomBoardHeight;
      pos.x = 0;
      // The board is centred at playBtnCenterY, midway between bottomBoardY and mainDescCenterY,
      // not at bottomBoardY.
      pos.y = playBtnCenterY;
      itemsTrans.localPosition = pos;

      label = itemNameTrans.GetComponent<UILabel>();
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.height = label.fontSize = widgetTitleHeight;
      label.width = itemWidth;
      pos.x = -(itemWidth * 0.5f - widgetTitleHeight);
      // Places the item heading above the board, with its bottom edge half a padding above the
      // board's top: 149 - 25 = 124 against a top edge of 114.
      pos.y = (bottomBoardHeight + padding + widgetTitleHeight) * 0.5f;
      itemNameTrans.localPosition = pos;

      // The two rows sit symmetrically about the board centre, at 52 and -52 in the example, each
      // leaving one padding to the board edge.
      float boardRowFirstY = (bottomBoardHeight - bottomIconSize) * 0.5f - padding;
      widget = iceIconTrans.GetComponent<UISprite>();
      widget.width = widget.height = bottomIconSize;
      pos.x = itemIconX;
      pos.y = boardRowFirstY;
      iceIconTrans.localPosition = pos;

      label = iceLabelTrans.GetComponent<UILabel>();
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.height = label.fontSize = widgetItemHeight;
      label.width = itemInfoWidth;
      pos.x = itemInfoX;
      pos.y = boardRowFirstY;
      iceLabelTrans.localPosition = pos;

      float boardRowSecondY = boardRowFirstY - bottomIconSize - padding;
      widget = fillIconTrans.GetComponent<UISprite>();
      widget.width = widget.height = bottomIconSize;
      pos.x = itemIconX;
      pos.y = boardRowSecondY;
      fillIconTrans.localPosition = pos;

      label = fillLabelTrans.GetComponent<UILabel>();
      label.trueTypeFont = DMUIManager.Instance.customFont;
      label.height = label.fontSize = widgetItemHeight;
      label.width = itemInfoWidth;
      pos.x = itemInfoX;
      pos.y = boardRowSecondY;
      fillLabelTrans.localPosition = pos;

      // Returns topDescY; playBtnCenterY is only used to place the board.
      return topDescY;
    }
}
