/*
 * Shows the end panel once every challenge goal is done and the challenges have been opened,
 * unless the player has chosen to continue.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    public Chall_holder chall_holder;
    public GameObject EndPanel;
    // Update is called once per frame
    void Update()
    {
        if (chall_holder.global_goals >= chall_holder.gg_g && chall_holder.opened == 1)
        {
            // Copies endgame into end. The default of 2 triggers the panel; after con_a sets
            // endgame to 1, the panel is no longer activated by this check.
            chall_holder.end = chall_holder.endgame;
            
        }
        if(chall_holder.end == 2)
        {
            EndPanel.SetActive(true);
            
        }
    }
    public void con_a()
    {
        chall_holder.endgame = 1;
    }
}
