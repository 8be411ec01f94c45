/*
 * Converts candies into money: Update recomputes the per-candy price from candy juice and its
 * boost, refreshes labels and sets which buttons can be pressed. The button handlers then change
 * the shared Money component using the candy_value from the last Update. Amount cycles the sell
 * quantity through 1, 10 and 100, then a MAX mode that sells the whole candy stock.
 */
using UnityEngine;
using UnityEngine.UI;
using LormeDor.UI;

/// <summary>
/// This class manages all the selling mechanics
/// </summary>
public class SellScript : MonoBehaviour
{
    //Money variables
    public PrestigeSystem prestiges;
    public Money money;
    public double amount = 1;
    public Text item_info;
    public double candy_value;

    //Display variables
    public Text amount_display;
    public Text current_worth;
    public Text candies_display;
    public Text money_display;
    public Text quick_buy_text;
    public Text quickselltext;

    //Other stuff
    public Button sell_button;
    public Button quick_sell_button;
    public Button quickbuy_buy_button;
    public Text prestige_boost;
    /// <summary>
    /// When true, selling and the info text use the whole candy stock instead of amount.
    /// </summary>
    bool if_max;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //Displays the candy juice boost
        prestige_boost.text = "Each candy juice boosts your candy value by 100% + " + prestiges.CJ_boost*100+"%";
        
        //Calculates the worth of 1 candy
        candy_value = 0.5 * (prestiges.CJ *(prestiges.CJ_boost + 1) + 1);

        //Displays all the stats
        if(money.osc == true)
        {
            // money.osc marks the quick-sell upgrade as owned; when it is false, the quick-sell
            // label is made fully transparent.
            quick_sell_button.interactable = true;
            quickbuy_buy_button.interactable = false;
            quickselltext.color = new Color(0, 0, 0, 1);

            quick_buy_text.text = "You've already bought this upgrade!";
        }
        else
        {
            quick_sell_button.interactable = false;
            quickselltext.color = new Color(1, 1, 1, 0);
            quickbuy_buy_button.interactable = true;
        }
        // This runs after the osc branch and overrides its quickbuy setting: the buy button is
        // enabled only while money is at least 500000 and the upgrade is not yet owned.
        if(money.money >= 500000 && money.osc == false)
        {
            quickbuy_buy_button.interactable = true;
        }
        else
        {
            quickbuy_buy_button.interactable = false;
        }
        //Sell button interactable
        if(if_max == true)
        {
            // In MAX mode the button stays enabled even with zero candies, and such a sell adds
            // nothing.
            sell_button.interactable = true;
        }
        else if (money.candies_2 >= amount && if_max == false)
        {
            sell_button.interactable = true;
        }
        else
        {
            sell_button.interactable = false;
        }
        //Displaying the info about selling
        if (if_max == true)
        {
            amount_display.text = "Sell MAX";
            item_info.text = "Sell " + CurrencyExchange.Instance.GetCurrencyIntoString(money.candies_2, 1) + "\nYou will recieve " + CurrencyExchange.Instance.GetCurrencyIntoString(money.candies_2 * candy_value,4);
        }
        else
        {
            amount_display.text = "Sell x" + amount;
            item_info.text = "Sell " + amount + " candies " + "\nYou will recieve " + CurrencyExchange.Instance.GetCurrencyIntoString(amount * candy_value,4);
        }


        //Displaying candy value and other stuff
        current_worth.text = "Current candy value: " + CurrencyExchange.Instance.GetCurrencyIntoString(candy_value,4);
        //Converting to string
        candies_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(money.candies_2,1);
        money_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(money.money,4);
    }
    /// <summary>
    /// The selling system
    /// </summary>
    public void Sell()
    {
        //Selling MAX
        if(if_max == true)
        {
            // With 40 candies, CJ 2 and CJ_boost 0.5, candy_value is 0.5*(2*1.5+1) = 2, so money
            // and lifetime_money each rise by 80 and candies drop to 0.
            money.money += money.candies_2 * candy_value;
            money.lifetime_money += money.candies_2 * candy_value;
            money.candies_2 -= money.candies_2;
            money.candies_2 -= money.candies_2;
        }
        //Selling certain amount
        else if (money.candies_2 >= amount)
        {
            // A fixed-amount sell only happens when enough candies are held; otherwise nothing
            // changes.
            money.money += amount * candy_value;
            money.lifetime_money += amount * candy_value;
            money.candies_2 -= amount;
        }
  
    }
    public void Buy_quick()
    {
        // The 500000 price matches the threshold Update uses to enable this button.
        money.money -= 500000;
        money.osc = true;
    }
    public void quickSell()
    {
        // Sells the entire stock regardless of amount or MAX mode.
        money.money += money.candies_2 * candy_value;
        money.lifetime_money += money.candies_2 * candy_value;
        money.candies_2 -= money.candies_2;
    }
    //Changes the amount
    public void Amount()
    {
        
        if(if_max == true)
        {
            amount = 1;
            if_max = false;
        }
        else
        {
            // Starting from 1, presses give 10, 100, then 1000, which is above 100 and switches on
            // MAX; the next press resets amount to 1 and clears if_max.
            amount *= 10;
        }
        if(amount > 100)
        {
            if_max = true;
        }
       
    }
}
