/*
 * Lays out a title followed by four house-ad items stacked downward. Each item is made from the
 * same prefab loaded from Resources and added as a child of this object. The title's center starts
 * half a title height below this object, and each later item steps down one item height plus one
 * padding.
 */
using UnityEngine;

public class DMUICreditGames : MonoBehaviour {

	public void Create(int paddingHor) {

		Transform trans;
		Transform ourGamesTitle = transform.Find("Our Games");

		int width = Screen.width - paddingHor * 2;
		int paddingVer = DMUIManager.DefaultPadding;
		int heightTitle = DMUIManager.WidgetHeightSmallest;
		int heightItem = DMUIManager.WidgetHeightBiggest;

		Vector3 pos = Vector3.zero;
		pos.x = 0;
		pos.y = -heightTitle * 0.5F;

		//== Title ==//
		UILabel label = ourGamesTitle.GetComponent<UILabel>();
		label.trueTypeFont = DMUIManager.TTF_Arial;
		// A high depth draws the title above the other widgets in the panel.
		label.depth = 9999;
		label.width = width;
		label.height = label.fontSize = heightTitle;
		label.transform.localPosition = pos;

		//== Items ==//
		GameObject prefabItem = Resources.Load("Prefab/UI/Credit House AD Item") as GameObject;

		// The first step covers half the title, half an item and one padding. Example: title 40,
		// item 120 and padding 20 put the title at -20 and the items at -120, -260, -400 and -540.
		pos.y -= (heightTitle + heightItem) * 0.5F + paddingVer;
		trans = NGUITools.AddChild(gameObject, prefabItem).transform;
		trans.GetComponent<DMUICreditHouseADItem>().Create(DMHouseAD.Daebark, width, heightItem);
		trans.localPosition = pos;

		pos.y -= heightItem + paddingVer;
		trans = NGUITools.AddChild(gameObject, prefabItem).transform;
		trans.GetComponent<DMUICreditHouseADItem>().Create(DMHouseAD.StepByStep, width, heightItem);
		trans.localPosition = pos;

		pos.y -= heightItem + paddingVer;
		trans = NGUITools.AddChild(gameObject, prefabItem).transform;
		trans.GetComponent<DMUICreditHouseADItem>().Create(DMHouseAD.RunnerRun, width, heightItem);
		trans.localPosition = pos;

		pos.y -= heightItem + paddingVer;
		trans = NGUITools.AddChild(gameObject, prefabItem).transform;
		trans.GetComponent<DMUICreditHouseADItem>().Create(DMHouseAD.BlocKing, width, heightItem);
		trans.localPosition = pos;
	}
}
