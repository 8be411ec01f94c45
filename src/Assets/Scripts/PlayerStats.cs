/*
 * Each frame, fills the statistics texts from Money and PrestigeSystem and applies the effect of
 * the text in the code entry field, matching one of two codes or neither. Because it runs every
 * frame, the matching branch keeps rewriting the investment multipliers, background index,
 * production sprite and experience per click. Only the first code and the fallback branch set
 * upgrade discounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public Text lifetime_money;
    public Text lifetime_candies;
    public Text lifetime_clicks;
    public Text session_candies;
    public Text Resets;
    public Money money;
    public Sprite magenta_bg;
    public Sprite magenta_production;
    public Sprite normal_production;
    public Sprite pink_production;
    public InvManager[] inv;
    public Chall_holder challs;
    public PrestigeSystem ps;
    public GameObject code_active;

    // Update is called once per frame
    void Update()
    {
        lifetime_money.text = "Lifetime money: " + CurrencyExchange.Instance.GetCurrencyIntoString(money.lifetime_money, 4);
        lifetime_candies.text = "Lifetime candies: " + CurrencyExchange.Instance.GetCurrencyIntoString(money.lifetime_candies, 1);
        session_candies.text = "Candies this run: " + CurrencyExchange.Instance.GetCurrencyIntoString(money.session_candies, 1);
        Resets.text = "Total resets: " + ps.resets;
        lifetime_clicks.text = "Lifetime clicks: " + money.global_clicks;


        // Exact, case-sensitive string comparison against the saved entry text.
        if(money.code_entry.text == "GIMMEAE")
        {
            foreach (InvManager item in inv)
            {
                // Scales every investment's tick_value through tick_v_multiplier. bg_img 2 selects
                // the third entry of each investment's bg_sprites.
                item.tick_v_multiplier = 77777777.777;
                item.bg_img = 2;
                item.production.image.sprite = pink_production;
            }
            money.exp_per_click = 50;
            for (int i = 0; i < challs.up_items.Length; ++i)
            {
                challs.up_items[i].discount = 0.000001;

            }
            code_active.SetActive(true);
        }
        else if(money.code_entry.text == "LOFRCDS")
        {
            // Unlike the first code, this branch leaves upgrade discounts at whatever value they
            // already have.
            foreach (InvManager item in inv)
            {
                item.tick_v_multiplier = 23.333;
                item.bg_img = 1;
                item.production.image.sprite = magenta_production;
            }
            money.exp_per_click = 10;
            code_active.SetActive(true);

        }
        else
        {
            // With no matching code, multipliers, sprites, experience per click and discounts
            // return to their defaults on the next frame.
            foreach (InvManager item in inv)
            {
                item.bg_img = 0;
                item.production.image.sprite = normal_production;
                item.tick_v_multiplier = 1;
            }
            money.exp_per_click = 1;
            for (int i = 0; i < challs.up_items.Length; ++i)
            {
                challs.up_items[i].discount = 1;

            }
            code_active.SetActive(false);
        }
    }
}
