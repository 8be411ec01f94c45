/*
 * Handles the Candy Juice prestige. Each frame, it computes the juice a reset would grant from
 * this run's candies. CollectPrestige adds that juice, clears money, candies and investment
 * counts, and counts the reset.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PrestigeSystem : MonoBehaviour
{
    public double CJ;
    public double CJ_to_collect;
    public long resets;
    public Text Cj_amount_display;
    public Text Cj_toCollect;
    public Money money;
    public InvManager[] manager;
    public double CJ_boost = 1;
    public Upgrades up;

    // Update is called once per frame
    void Update()
    {
        // Set to 0.3 per upgrade level.
        CJ_boost = up.count * 0.3;

        CJ = Math.Round(CJ);

        Cj_amount_display.text = "You have: " + CurrencyExchange.Instance.GetCurrencyIntoString(CJ, 5) + " CJ";

        // Computes (session_candies / 1e6)^0.86 and rounds it. For example, 1e8 candies give
        // 100^0.86 ≈ 52.48, which rounds to 52.
        CJ_to_collect = Math.Pow(money.session_candies / 1e6, 0.86);
        CJ_to_collect = Math.Round(CJ_to_collect);
        Cj_toCollect.text = "Reset and collect: \n" + CurrencyExchange.Instance.GetCurrencyIntoString(CJ_to_collect, 5) + " CJ";


        
    }

    public void CollectPrestige()
    {
        // At least 1 CJ requires roughly 447,000 session candies, since smaller values round to 0.
        if(CJ_to_collect >= 1)
        {
            CJ += CJ_to_collect;
            money.money = 0;
            money.candies_2 = 0;
            money.session_candies = 0;
            ++resets;

            foreach (InvManager item in manager)
            {
                // Only bought counts reset here. Base tick values, upgrades, level and lifetime
                // totals are untouched.
                item.count = 0;
            }
        }
        
    }
}
