/*
 * Computes passive production as the sum of tick_value × (count + bonus_count) over all
 * investments, and pays a tenth of it every 0.1 seconds through a coroutine started in Start. It
 * also measures the time since the saved quit time (oldDate, set by the loader), shows the offline
 * earnings at the current rate, and pays them when requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyPerSec : MonoBehaviour
{
    public Money money;
    public Welcome welcome;
    public GameObject panel;
    public Text candiespersec_display;
    public Text Offline_production_display;
    public double offline_candies;

    public InvManager[] items;
    public Text datetime;

    public DateTime currentDate;
    public DateTime oldDate;
    public TimeSpan Date_diff;
    

    // Start is called before the first frame update
    void Start()
    {

        if(welcome.if_closed == true)
        {
            panel.SetActive(true);
        }
        StartCoroutine(AutoTick());

        currentDate = System.DateTime.Now;
        // When no save exists, oldDate keeps DateTime's default, the earliest representable value,
        // so the span is very large.
        Date_diff = currentDate.Subtract(oldDate);

        

    }

    // Update is called once per frame
    void Update()
    {
        

        // Offline earnings use the current production rate, so buying generators before collecting
        // raises the payout. For example, 5 per second over two hours gives 36,000.
        offline_candies = MPerSec() * Date_diff.TotalSeconds;

        candiespersec_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(MPerSec(), 2);
        Offline_production_display.text = "When you were offline you've earned " + CurrencyExchange.Instance.GetCurrencyIntoString(offline_candies, 1);



    }

    public double MPerSec()
    {
        double result = 0;

        foreach (InvManager item in items)
        {
           result += item.tick_value * ((item.count + item.bonus_count));
        }
        return result;
    }

    public void AutoMPerSec()
    {
       // Each tick adds a tenth of the per-second rate, so ten ticks pay one second of production.
       money.candies_2 += (MPerSec() / 10);
       money.lifetime_candies += (MPerSec() / 10);
       money.session_candies += (MPerSec() / 10);


    }

    IEnumerator AutoTick()
    {
        
        while (true)
        {
            AutoMPerSec();

            yield return new WaitForSeconds(0.1f);

        }
        
    }
   
    public void Collect_offline_products()
    {
        
       // Pays the offline span at the current rate into all three candy totals.
       money.candies_2 += MPerSec() * Date_diff.TotalSeconds;
       money.lifetime_candies += MPerSec() * Date_diff.TotalSeconds;
       money.session_candies += MPerSec() * Date_diff.TotalSeconds;
       


    }

}
