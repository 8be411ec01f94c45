/*
 * Drives one challenge track. current_goal indexes the parallel goal and reward arrays. Each
 * frame, the branch chosen by chall_type reads progress from the investments or from Money, then
 * updates the texts and the progress bar, and enables the reward button once the current goal is
 * reached. The four Take_reward methods each apply reward[current_goal] in their own way and then
 * advance current_goal; their effects match the reward texts of types 1, 4, 2 and 3 respectively.
 * When current_goal equals goal.Length, the track shows its finished state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Challanges : MonoBehaviour
{
    public long current_goal;
    public double[] goal;
    public double[] reward;
    public int chall_type;
    public Text display_info;
    public Text display_reward;
    public Text display_progress;
    public string goal_name;
    public Scrollbar goal_progress;
    public Button reward_button;
    public Image Chall_icon;
    /// <summary>
    /// When true, the type-2 logic rebuilds Money.power_click_multiplier_challenges as 1 plus
    /// reward[0] through reward[current_goal-1]. It starts true so that a current_goal restored by
    /// GameDataLoader in Awake is reflected on the first frame. Take_reward_clicks sets it to true
    /// again.
    /// </summary>
    private bool calculate_multiplier = true;
    public InvManager[] investment;
    public Money money;
    public double p_click_m;


    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // current_goal is the index of the next goal to reach, so goal[current_goal] and
        // reward[current_goal] are only read while it is below goal.Length.
        if (current_goal != goal.Length)
        {
            switch (chall_type)
            {
                case 1:
                    // Type 1 tracks only the first investment. Its upgrade bonus_count counts
                    // toward the goal along with bought units.
                    display_info.text = "Buy " + goal[current_goal] + " " + investment[0].item_name + "s";
                    display_progress.text = investment[0].count + investment[0].bonus_count + " / " + goal[current_goal];
                    display_reward.text = "Collect reward: \n" + investment[0].item_name + " production x" + reward[current_goal];
                    // Progress fraction: for example, 30 owned against a goal of 50 gives a bar
                    // size of 0.6.
                    goal_progress.size = (float)(investment[0].count + investment[0].bonus_count) / (float)goal[current_goal];
                    if (investment[0].count + investment[0].bonus_count >= goal[current_goal] && current_goal <= goal.Length - 1)
                    {
                        reward_button.interactable = true;
                    }
                    else
                    {
                        reward_button.interactable = false;
                    }
                    break;
                case 2:
                    // For example, with rewards {2, 3, 5} and current_goal 2, the multiplier
                    // becomes 1 + 2 + 3 = 6. Money adds this term to its upgrade term when it
                    // computes power_click_multiplier.
                    if (calculate_multiplier)
                    {
                        money.power_click_multiplier_challenges = 1;
                        for (int i = 0; i < current_goal; i++)
                        {
                            money.power_click_multiplier_challenges += (reward[i]);
                            // The flag is cleared inside the loop, so with current_goal 0 the body
                            // never runs and the value is reset to 1 on every frame.
                            calculate_multiplier = false;
                        }
                    }
                    display_info.text = "Click " + goal[current_goal] + " times";
                    display_progress.text = money.global_clicks + " / " + goal[current_goal];
                    display_reward.text = "Collect reward: \nClick power multiplier +" + reward[current_goal] ;
                    // Uses Money.global_clicks, the lifetime click count, so clicks made before
                    // this goal became current also count.
                    goal_progress.size = (float)money.global_clicks / (float)goal[current_goal];
                    if (money.global_clicks >= goal[current_goal] && current_goal <= goal.Length - 1)
                    {
                        reward_button.interactable = true;
                    }
                    else
                    {
                        reward_button.interactable = false;
                    }
                    break;
                case 3:
                    // Type 3 compares lifetime candies, not candies on hand. Spending, or a
                    // prestige reset (which keeps lifetime_candies), does not lower progress.
                    display_info.text = "Produce " + CurrencyExchange.Instance.GetCurrencyIntoString(goal[current_goal], 1);
                    display_progress.text = CurrencyExchange.Instance.GetCurrencyIntoString(money.lifetime_candies, 1) + " / " + CurrencyExchange.Instance.GetCurrencyIntoString(goal[current_goal], 1);
                    display_reward.text = "Collect reward: \n+" + reward[current_goal] + " level";
                    goal_progress.size = (float)(money.lifetime_candies / goal[current_goal]);
                    if (money.lifetime_candies >= goal[current_goal] && current_goal <= goal.Length - 1)
                    {
                        reward_button.interactable = true;
                    }
                    else
                    {
                        reward_button.interactable = false;
                    }
                    break;
                case 4:
                    // Type 4 progress is the smallest owned-plus-bonus count among all
                    // investments, so every generator must reach the goal. For example, counts
                    // {12, 40, 7} give 7. The starting value of 20000 caps the result.
                    long min = 20000;
                    display_info.text = "Buy " + goal[current_goal] + " everything";
                    foreach (InvManager i in investment)
                    {
                        if (i.count + i.bonus_count <= min)
                        {
                            min = i.count + i.bonus_count;
                        }
                    }
                    display_progress.text = min + " / " + goal[current_goal];
                    display_reward.text = "Collect reward: \nProduction of all generators x" + reward[current_goal];
                    goal_progress.size = (float)min / (float)goal[current_goal];
                    if (min >= goal[current_goal] && current_goal <= goal.Length - 1)
                    {
                        reward_button.interactable = true;
                    }
                    else
                    {
                        reward_button.interactable = false;
                    }
                    break;
            }
        }
        else
        {
            // All goals are done, but the click multiplier is still rebuilt once from every
            // reward. This lets a finished type-2 track keep its full bonus after loading.
            if (chall_type == 2 && calculate_multiplier)
            {
                money.power_click_multiplier_challenges = 1;
                for (int i = 0; i < current_goal; i++)
                {
                    money.power_click_multiplier_challenges += (reward[i]);
                }
                calculate_multiplier = false;
            }
            reward_button.interactable = false;
            display_info.text = "All done!";
            display_progress.text = "MAX";
            display_reward.text = "You've completed all challenges for this item";
        }
    }
    public void Take_reward()
    {
        // Multiplies the first investment's base tick value by the reward of the goal just met,
        // before current_goal advances. For example, a base of 2 with a reward of 3 becomes 6. The
        // base value is saved in GameData.tickV.
        investment[0].base_tick_value *= reward[current_goal];
        // The guard keeps current_goal from passing goal.Length, which is the value the finished
        // branch of Update tests for.
        if (current_goal < goal.Length)
        {
            ++current_goal;
        }
    }
    public void Take_reward_all()
    {
        foreach (InvManager i in investment)
        {
            // Same as Take_reward, but multiplies the base tick value of every investment.
            i.base_tick_value *= reward[current_goal];
        }
        if (current_goal < goal.Length)
        {
            ++current_goal;
        }
    }
    public void Take_reward_clicks()
    {
        // Only sets the flag and advances. The next Update rebuilds the multiplier with the new
        // current_goal, so the reward just collected is included.
        calculate_multiplier = true;
        if (current_goal < goal.Length)
        {
            ++current_goal;
        }
    }
    public void Take_reward_candies()
    {
        // Adds the reward as whole levels. The cast truncates, so 2.9 becomes 2.
        money.level += (int)reward[current_goal];
        if (current_goal < goal.Length)
        {
            ++current_goal;
        }
    }
}
