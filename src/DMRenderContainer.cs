using UnityEngine;

public class DMRenderContainer : MonoBehaviour
{
	DMPlayContainer playContainer;
	DMHomeContainer homeContainer;
    DMPSResultWin psResultWin;

	void Start ()
    {
        playContainer = transform.Find("Play Container").GetComponent<DMPlayContainer>();
        homeContainer = transform.Find("Home Container").GetComponent<DMHomeContainer>();
        psResultWin = transform.Find("PS Result Win").GetComponent<DMPSResultWin>();
    }

    public void StartHomeMode()
    {
        homeContainer.StartHomeMode();
        psResultWin.StartHomeMode();
        playContainer.StartHomeMode();
    }

    public void StartPlayMode()
    {
        playContainer.StartPlayMode();
        homeContainer.StartPlayMode();
    }

    public void FinishPlayMode()
    {
        playContainer.FinishPlayMode();
    }

    public void StartResultMode()
    {
        playContainer.StartResultMode();
        DMBackground.Instance.ResetTargetColor();
    }
}
