/*
 * Sizes the tutorial's horizontal page view to the full screen width and the given height, and
 * builds the single-play page. It then lays out the grid and restarts its centring component.
 */
using UnityEngine;

public class DMUITutoPlayTypeScrollView : MonoBehaviour {
  public UICenterOnChild centerOnChild { get; private set; }

  public void Create(int height) {
    UIPanel panel = GetComponent<UIPanel>();
    panel.SetRect(0, 0, Screen.width, height);

    Transform gridTrans = transform.Find("Grid");
    gridTrans.GetComponent<UIGrid>().cellWidth = Screen.width;

    Transform singleTrans = gridTrans.Find("Single Play");
    DMUITutoSinglePlayContainer single = singleTrans.GetComponent<DMUITutoSinglePlayContainer>();
    float playBtnCenterY = single.Create(height);

    UIGrid grid = gridTrans.GetComponent<UIGrid>();
    grid.Reposition();

    centerOnChild = grid.GetComponent<UICenterOnChild>();
    // Turning the component off and then on makes Unity call its OnEnable again, after the grid
    // has been repositioned.
    centerOnChild.enabled = false;
    centerOnChild.enabled = true;
  }

}
