/*
 * Sets how many units a purchase buys (x1, x10, x100 or MAX). Each frame, it writes into every
 * investment the quantity currently affordable and the total geometric cost of the selected
 * quantity, rounded to cents. InvManager displays and charges these values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InvBuyLogic : MonoBehaviour
{
    public long amount = 1;
    public Text display_amount;
    public Money money;
    public InvManager[] items;
    public bool if_max;

    // Update is called once per frame
    void Update()
    {

        
        

        if(if_max == false)
        {
            display_amount.text = "Buy x" + amount;
        }
        else
        {
            display_amount.text = "Buy MAX";
        }


        // amount is the largest n for which base_cost·r^count·(r^n−1)/(r−1) is at most money,
        // found with logarithms and then floored. For example, base 10, r = 2, count 0 and money
        // 35 give log2(4.5) ≈ 2.17, so 2 units are affordable, costing 10 + 20 = 30.
        foreach (InvManager i in items)
        {
            //Money can buy
            i.amount = (long)Math.Floor(Math.Log(money.money * (i.cost_multipler - 1) / (i.base_cost * Math.Pow(i.cost_multipler, i.count)) + 1) / Math.Log(i.cost_multipler));
            if (if_max == true)
            {
                // When nothing is affordable in MAX mode, the cost of a single unit is shown so
                // that a price remains visible.
                if (i.amount <= 0)
                {
                    i.cost = i.base_cost * (Math.Pow(i.cost_multipler, i.count) * (Math.Pow(i.cost_multipler, 1) - 1) / (i.cost_multipler - 1));
                }
                else
                {
                    i.cost = i.base_cost * (Math.Pow(i.cost_multipler, i.count) * (Math.Pow(i.cost_multipler, i.amount) - 1) / (i.cost_multipler - 1));
                }
            }else
            {
                // Fixed mode uses the same sum with the selected amount. For example, amount 10,
                // base 10, r = 2 and count 0 cost 10·1023 = 10230.
                i.cost = i.base_cost * (Math.Pow(i.cost_multipler, i.count) * (Math.Pow(i.cost_multipler, amount) - 1) / (i.cost_multipler - 1));
            }
        }

        foreach (InvManager i in items)
        {
            //Rounding the cost to look cool :-)
            i.cost = Math.Round(i.cost * 100) / 100;
            
            
           


        }
    }
    /// <summary>
    /// Cycles through 1, 10, 100, MAX and back to 1. Multiplying 100 by 10 gives 1000, which
    /// switches on MAX. amount stays at 1000 in MAX mode, where each investment's own amount is
    /// used instead.
    /// </summary>
    public void SwitchButton()
    {
        if (if_max == true)
        {
            if_max = false;
            amount = 1;
        }
        else
        {
            amount *= 10;
            if(amount > 100)
            {
                if_max = true;
            }
            
        }

    }


}
