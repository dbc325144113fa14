/*
 * Full-screen tutorial overlay kept as a single instance and faded in and out with alpha tweens.
 * Start hides it, sizes the background and the page view to the screen, and shows it automatically
 * while the tutorial is not recorded as finished. isShown reflects the latest Show or Hide call,
 * not whether a fade has completed.
 */
using UnityEngine;
using System.Collections;

public class DMUITutorialHomePanel : MonoBehaviour {
  // Singleton implementation
  protected static DMUITutorialHomePanel instance = null;
  public static DMUITutorialHomePanel Instance { get { return instance; } }
  void Awake() {
    if ((instance != null) && (instance != this)) {
      Destroy (gameObject);
      return;
    }
    instance = this;
  }
  void OnApplicationQuit() {
    instance = null;
  }

  public bool isShown { get; private set; }

  DMUITutoPlayTypeScrollView playTypeScrollView;

  void Start() {
    GetComponent<UIPanel>().alpha = 0;

    Transform bgTrans = transform.Find("Background");
    Transform playTypeTrans = transform.Find("Play Type Scroll View");
    playTypeScrollView = playTypeTrans.GetComponent<DMUITutoPlayTypeScrollView>();

    UIWidget bg = bgTrans.GetComponent<UIWidget>();
    bg.width = Screen.width;
    bg.height = Screen.height;

    playTypeScrollView.Create(Screen.height);

    // first single player screen
    if (!DMDataManager.Instance.IsTutorialFinished()) {
      Show();
    }
  }

  public void Show() {
    isShown = true;
    StartCoroutine(EnuShow());
  }

  IEnumerator EnuShow() {
    // The fade-in starts only after the current frame has finished rendering.
    yield return new WaitForEndOfFrame();

    TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
  }

  public bool Hide() {

    // Before fading out, Hide also tells the home container to hide its play-button scroll
    // background.
    DMUIHomeContainer.Instance.HidePlayBtnScrollBackground();
    TweenAlpha.Begin(gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
    isShown = false;

    return true;
  }

}
