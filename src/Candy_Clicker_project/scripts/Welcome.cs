using UnityEngine;

/// <summary>
/// The welcome display
/// </summary>

public class Welcome : MonoBehaviour
{

    //Makes you able to close the welcome message
    public GameObject panel;
    public bool if_closed;
    private void Update()
    {
        // Nothing here ever resets if_closed, so once closed the panel is hidden again every
        // frame.
        if (if_closed == true)
        {
            panel.SetActive(false);
        }
    }
    /// <summary>
    /// Closes the window
    /// </summary>
    public void Close_info()
    {
        if_closed = true;
    }
}
