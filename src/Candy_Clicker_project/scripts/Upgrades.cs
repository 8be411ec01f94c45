using UnityEngine;
using UnityEngine.UI;
using LormeDor.UI;
using System;

/// <summary>
/// This scripts manages all upgrades in the game
/// </summary>
public class Upgrades : MonoBehaviour
{
    //Other stuff
    public Money money;
    public InvManager[] inv;
    public PrestigeSystem ps;

    //Upgrades' params
    public string item_name;
    public string item_description;
    public double cost;
    public double Cj_cost;
    public int count;
    public int max_count;

    //Display variables
    public Text item_name_t;
    public Text item_des_t;
    public Text Cost_display;

    //Other stuff
    public Button buy_button;
    public GameObject Panel;
    public double cost_multiplier;
    public double base_cost;
    /// <summary>
    /// A value of 1 means no reduction. Cost scales linearly with it, so 0.8 gives 80% of the
    /// price.
    /// </summary>
    public double discount = 1;

    //The type of the upgrade (candy, money or candy juice)
    public int type;
    /// <summary>
    /// Cost is base_cost * cost_multiplier^count * discount. For example, 100 * 1.15^2 * 1 =
    /// 132.25. A type other than 1, 2 or 3 leaves the text and button untouched.
    /// </summary>
    private void Update()
    {
        //Calculating the cost
        cost = base_cost * (Math.Pow(cost_multiplier, count)) * this.discount;
        //Showing items
        item_name_t.text = item_name + " " + count + "/" + max_count;
        item_des_t.text = item_description;

       //type 1 - candies upgrade
       //type 2 - candy juice upgrade 
       //type 3 - money upgrade

        switch (type)
        {
            //Candy upgrade
            case 1:
                //Displaying the cost
                Cost_display.text = "Cost: " + CurrencyExchange.Instance.GetCurrencyIntoString(cost,1);

                //Makes you able to buy or not depending on the base cost
                if (money.candies_2 >= cost && count < max_count)
                {
                    buy_button.interactable = true;
                }
                else
                {
                    buy_button.interactable = false;
                }

                //Displays some information
                if (count == max_count)
                {
                    // This must follow the cost line above, because it overwrites that text in the
                    // same frame.
                    Cost_display.text = "You have maxed this upgrade";
                    Panel.GetComponent<Image>().color = new Color(0,1,0,0.8f);
                }
                break;
            //Candy juice upgrade
            case 2:
                //Displaying the cost
                Cost_display.text = "Cost: " + CurrencyExchange.Instance.GetCurrencyIntoString(cost,5) + " CJ";

                //Makes you able to buy or not depending on there is enough candy juice
                if (ps.CJ >= cost && count < max_count)
                {
                    buy_button.interactable = true;
                }
                else
                {
                    buy_button.interactable = false;
                }

                //Displays some information
                if (count == max_count)
                {
                    Cost_display.text = "You have maxed this upgrade";
                    Panel.GetComponent<Image>().color = new Color(0, 1, 0, 0.8f);
                }
                break;
            //Money upgrade
            case 3:
                //Displaying the cost
                Cost_display.text = "Cost: " + CurrencyExchange.Instance.GetCurrencyIntoString(cost,4);

                //Makes you able to buy or not depending on there is enough money
                if (money.money >= cost && count < max_count)
                {
                    buy_button.interactable = true;
                }
                else
                {
                    buy_button.interactable = false;
                }

                //Displays some information
                if (count == max_count)
                {
                    Cost_display.text = "You have maxed this upgrade";
                    Panel.GetComponent<Image>().color = new Color(0, 1, 0, 0.8f);
                }
                break;
        }
        


    }

    //Buying functions
    public void Critical_upgrade()
    {
        // Repeats the button's condition, so a call when unaffordable or maxed changes nothing.
        // The cost charged is the one computed in the last Update, before count increased.
        if (money.candies_2 >= cost && count < max_count )
        {
           
           count += 1;
           money.candies_2 -= cost;
            
        }
    }
    public void Combo_upgrade()
    {
        if (money.candies_2 >= cost && count < max_count )
        {
            count += 1;
            money.candies_2 -= cost;
        }
    }
    public void Power_click_multiplier()
    {
        if (money.candies_2 >= cost && count < max_count)
        {
            count += 1;
            // Each level adds a flat 30 to the multiplier.
            money.power_click_multiplier += 30;
            money.candies_2 -= cost;
        }
    }
    public void tick_value_multiplier()
    {
       
            // No balance or max check happens here. Call this only when the type 2 button is
            // enabled, which requires CJ >= cost and count < max_count.
            count += 1;
            ps.CJ -= cost;
        
    }
    public void bonus_count()
    {
        count += 1;
        ps.CJ -= cost;
    }
    public void Money_discount()
    {
        // Like the candy juice purchases, this has no checks of its own. It relies on the type 3
        // button requiring money >= cost and count < max_count.
        count += 1;
        money.money -= cost;
    }


}
