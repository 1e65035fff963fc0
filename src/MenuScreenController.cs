/*
 * Switches among three screen layouts by toggling four inspector-assigned objects: the event-scene
 * start, the normal menu and the start animation. LoadAndBackObject stays on in both menu layouts
 * and is turned off only for the start animation.
 */
using UnityEngine;



public class MenuScreenController : MonoBehaviour
{
    [SerializeField]
    GameObject MainCanvas;

    [SerializeField]
    GameObject WaitObject;

    [SerializeField]
    GameObject StartAnimObject;

    [SerializeField]
    GameObject LoadAndBackObject;
    public void SetNonEventSceneActive()
    {
        MainCanvas.SetActive(false);
        WaitObject.SetActive(false);
        StartAnimObject.SetActive(false);
        LoadAndBackObject.SetActive(true);
    }

    public void SetMainObjectOnly()
    {
        MainCanvas.SetActive(true);
        WaitObject.SetActive(true);
        StartAnimObject.SetActive(false);
        LoadAndBackObject.SetActive(true);
    }

    public void SetStartAnim()
    {
        MainCanvas.SetActive(false);
        WaitObject.SetActive(false);
        StartAnimObject.SetActive(true);
        LoadAndBackObject.SetActive(false);
    }

    /// <summary>
    /// Turns MainCanvas on and leaves the other three objects as they are.
    /// </summary>
    public void SetPlayerInfoPanel()
    {
        MainCanvas.SetActive(true);
    }
}
