using UnityEngine;

/// <summary>
/// At start, the panel is hidden only while its Animator is in Idle_p on layer 0.
/// </summary>
public class O_C_panels : MonoBehaviour
{
    public GameObject panel;
    // Start is called before the first frame update
    void Start()
    {
        if (panel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle_p") == true)
        {
            panel.SetActive(false);
        }
        else
        {
            panel.SetActive(true);
        }
    }

}
