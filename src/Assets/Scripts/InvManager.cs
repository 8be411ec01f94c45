/*
 * Represents one generator. Each frame, it derives its effective tick rate and base cost from the
 * four upgrades in up. Depending on the player's level, it shows either a locked placeholder or
 * its cost and production, and it enables its buy button when money covers cost. InvBuyLogic
 * writes cost and amount; PurchaseItem spends cost and adds either this amount (in MAX mode) or
 * the fixed InvBuyLogic amount. MoneyPerSec sums tick_value multiplied by the owned-plus-bonus
 * count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InvManager : MonoBehaviour
{
    public Money money;
    public double tick_value;
    public double tick_v_multiplier = 1;
    public double base_tick_value;
    public int required_lvl;
    public int count;
    public int bonus_count;
    public double tick_multiplier = 1;
    public double base_cost;
    public double base_cost2;
    public double cost;
    public double cost_multipler;
    public long amount;
    public Text income_info;
    public Text cost_info;
    public Button buy;
    public Button production;
    public Sprite Unknown;
    public Sprite Known;
    public Sprite[] bg_sprites;
    public Image Bg_img;
    public Image Inv_img;
    public InvBuyLogic logic;
    public Text count_display;
    public Upgrades[] up;
    public string item_name;
    public int bg_img;

    // Start is called before the first frame update
    void Start()
    {
        Screen.fullScreen = true;
    }

    // Update is called once per frame
    void Update()
    {


        //TICK MULTIPLIERS COUNT
        tick_multiplier = up[0].count * 55;

        // up[1] grants 25 free units per level. They add to production and to challenge progress
        // but are never charged, and only count is saved.
        bonus_count = up[1].count * 25;

        //UPGRADE 1
        if (up[2].count > 0)
        {
            // Each level of up[2] divides the cost by 10,000; for example, base_cost2 of 500 with
            // one level gives 0.05. base_cost2 keeps the undiscounted value so that this can be
            // recomputed every frame.
            base_cost = base_cost2 * Math.Pow(0.0001, up[2].count);
        }
        else
        {
            base_cost = base_cost2;

        }

   
        //TICK MULTIPLIERS MATH
        tick_value = base_tick_value * tick_v_multiplier * (tick_multiplier + 1) * Math.Pow(3.8, up[3].count);


        // The shown count includes bonus units. tick_value is
        // base·tick_v_multiplier·(55·up[0]+1)·3.8^up[3]; for example, base 2 with one level each
        // of up[0] and up[3] gives 2·56·3.8 = 425.6.
        count_display.text = (count + bonus_count) + "";

        // Locked while the player's level is below required_lvl. The affordability check below
        // also requires the level, so the button stays disabled.
        if(required_lvl > money.level)
        {
            Inv_img.sprite = Unknown;
            Inv_img.color = new Color(.2f, .2f, .2f);
            cost_info.text = "Required level: " + required_lvl;
            income_info.text = "??????????????";
            buy.interactable = false;
        }
        else
        {
            Bg_img.sprite = bg_sprites[bg_img];
            Inv_img.sprite = Known;
            Inv_img.color = new Color(1, 1, 1);
            cost_info.text = "Cost: " + CurrencyExchange.Instance.GetCurrencyIntoString(cost, 4);
            if(logic.if_max == true)
            {
                // In MAX mode, the unit count is appended because the cost covers that many units.
                cost_info.text = "Cost: " + CurrencyExchange.Instance.GetCurrencyIntoString(cost, 4) + " (+" + amount + ")";
            }
            income_info.text = "Production: " + CurrencyExchange.Instance.GetCurrencyIntoString(tick_value, 2);
            
        }

        if (money.money >= cost && money.level >= required_lvl)
        {
            buy.interactable = true;

        }
        else
        {
            buy.interactable = false;
        }
       
            
    }

    /// <summary>
    /// Charges the cost that InvBuyLogic computed for the current mode and adds the matching unit
    /// count, cast from long to int.
    /// </summary>
    public void PurchaseItem()
    {
        if (logic.if_max == true)
        {
            money.money -= cost;
            count += (int)amount;
        }
        else
        {
            money.money -= cost;
            count += (int)logic.amount;
        }
        

    }

}
