/*
 * Forwards background clicks to the assigned item; ignored while unassigned.
 */
using UnityEngine;

public class DMUIItemBackgroundBtn : MonoBehaviour
{
    public DMUIItem item { get; set; }



    void OnClick()
    {
        if (item != null) item.Clicked();
    }
}
