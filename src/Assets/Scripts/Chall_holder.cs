/*
 * Each frame, sums the reached goal index (current_goal) and the number of goals across all
 * challenges, and shows them as "Completed x / y". EndGame compares these two sums, together with
 * the opened flag, to decide when the end panel appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chall_holder : MonoBehaviour
{
    public Challanges[] items;
    public Upgrades[] up_items;
    public Text global_progress;

    public long global_goals;
    public long gg_g;
    public int end;
    public int opened;
    public int endgame = 2;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        global_goals = 0;
        gg_g = 0;
        foreach (Challanges i in items)
        {
            global_goals += i.current_goal;
            gg_g += i.goal.Length;

        }
        global_progress.text = "Completed " + global_goals + " / " + gg_g;

       

        
    }
    public void open()
    {
        opened = 1;
    }
}
