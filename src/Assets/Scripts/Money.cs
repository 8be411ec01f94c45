/*
 * Holds the player's currencies, level and click state, and turns clicks into candies. Each frame,
 * it recomputes candies per click from level, combo and click-power multipliers, levels up when
 * experience reaches the threshold, counts down the combo timer, and shows a warning when the
 * click rate exceeds 100 per second. Clicked adds candies, experience and click counters, and can
 * trigger a critical hit worth 50 clicks. Saving, prestige, challenges and investments read and
 * write its public fields directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Money : MonoBehaviour
{
    public bool music = false;
    public double money;
    public bool osc = false;
    public long experience = 0;
    public Scrollbar progressbar;
    public long experinece_next = 10;
    public long exp_per_click = 1;
    public double exp_multipliers = 1;
    public int level = 1;
    public double power_click_multiplier = 1;
    public double power_click_multiplier_challenges = 1;
    public double candies_2;
    public Text candies_display;
    public Text money_display;
    public Text candies_per_click_display;
    public Text level_display;
    /// <summary>
    /// Set each frame to level / 3 + 1 using integer division; for example, level 7 gives 3.
    /// </summary>
    private long level_multiplier;
    public Text display_bonuses;
    private double base_candies_click = 1;
    private double candies_per_click = 1;
    /// <summary>
    /// Flat candies per click added for each level; for example, level 10 adds 7.7.
    /// </summary>
    private double level_bonus = 0.77;
    public double combo = 1;
    public Button Click_button;
    private Animator clicked;
    public Text display_combo;
    public Upgrades[] upgrades;
    public double combo_multiplier = 1;
    public Scrollbar combobar;
    public double time;
    public double timer;
    public int clicks;
    public ParticleSystem pp;
    GameObject critical;
    public int critical_chance;
    private GameObject Clones;
    public double lifetime_money;
    public double lifetime_candies;
    public long global_clicks;
    public double session_candies;
    /// <summary>
    /// Clicks are counted over a one-second window that advances only while clicks are pending. cps
    /// holds the count of the last completed window.
    /// </summary>
    private double cps;
    private int cps_detect;
    private double timer_cps;
    public GameObject warning;
    public InputField code_entry;

    // Start is called before the first frame update
    void Start()
    {
        clicked = Click_button.GetComponent<Animator>();
        critical = GameObject.FindGameObjectWithTag("critical");
    }

    // Update is called once per frame
    void Update()
    {

        if (cps_detect >0){timer_cps += Time.deltaTime;}
        if(timer_cps >= 1)
        {
            cps = cps_detect;
            timer_cps = 0;
            cps_detect = 0;
        }

        // cps keeps its last value while no clicks happen, so the warning condition stays true
        // until ResetCps clears it.
        if (cps > 100)
        {
            warning.SetActive(true);
        }


        if (Input.GetKeyDown(KeyCode.Escape)){Application.Quit();}
        



        //COMBO MULTIPLIER MATH
        combo_multiplier = upgrades[2].count;
        // Critical chance in percent equals the upgrade level. Range(0, 100) yields 0 to 99, and
        // values from 1 up to critical_chance are hits, so level 5 gives a 5% chance.
        critical_chance = upgrades[1].count;
        // Adds 30 per click-power upgrade level to the challenge term, which is 1 plus the
        // collected click rewards. For example, 2 levels with a reward of 2 give 60 + 3 = 63.
        power_click_multiplier = (upgrades[0].count * 30) + power_click_multiplier_challenges;


        //Final number of candies per click
        candies_per_click = ((base_candies_click + level_bonus * level) * level_multiplier * (combo * (combo_multiplier + 1)) * (power_click_multiplier + 1));
        
        
        
        // candies_per_click is (1 + 0.77·level) · level_multiplier · combo·(combo upgrade level +
        // 1) · (power_click_multiplier + 1). For example, level 3 with no upgrades and combo 1
        // gives 3.31·2·1·2 = 13.24.
        display_bonuses.text = "Current power click: +" + level_bonus * level + "\nCurrent multiplier: x" + level_multiplier;
        // Money is kept rounded to two decimals every frame.
        money = Math.Round(money * 100) / 100;
        candies_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(candies_2, 1);
        candies_per_click_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(candies_per_click, 3);
        money_display.text = CurrencyExchange.Instance.GetCurrencyIntoString(money, 4);
        // The experience needed grows about 11% per level: level 1 needs 11, and level 10 needs 28
        // (10·1.11^10 ≈ 28.4, truncated by the cast).
        experinece_next = (long)(10 * Mathf.Pow(1.11f, level));

        
        level_multiplier = level / 3 + 1;
        level_display.text = "Level " + level + "   " + experience + "/" + experinece_next;
        // Level-up resets experience to zero and drops any excess. Only one level is gained per
        // frame.
        if (experience >= experinece_next)
        {
            experience = 0;
            ++level;
        }
        progressbar.size = ((float)experience / (float)experinece_next);
        display_combo.text = "Combo x" + combo;

        // Combo steps by the number of clicks in the current streak: 10–29 gives 2, 30–59 gives 3,
        // 60–99 gives 4 (the integer 60/15), and above 100 gives 5. Exactly 100 keeps the previous
        // value.
        if (clicks >= 10 && clicks < 30){combo = 2;}
        else if (clicks >= 30 && clicks < 60){combo = 30/10;}
        else if (clicks >= 60 && clicks < 100){combo = 60/15;}
        if (clicks > 100){combo = 5;}


        // The combo window shrinks as combo grows, from 4.07 s at combo 1 to 0.35 s at combo 5.
        time = 5 - combo * 0.93;
        



        //Combo
        if (clicks >= 1){timer -= Time.deltaTime;}
        // When the window runs out, the streak, the timer and the combo all reset.
        if (timer <= 0){clicks = 0; timer = 0; combo = 1;}
        combobar.size = (float)(timer / time);

        
    }

    public void Clicked()
    {

        var random_crit = UnityEngine.Random.Range(0, 100);
        // A critical adds 50 times candies_per_click to the candies on hand and the lifetime
        // total, but not to session candies. The normal click amount below is still added on top.
        if (random_crit > 0 && random_crit <= critical_chance)
        {
            Vector3 mouse = Input.mousePosition;
            critical.GetComponent<Animator>().Play("Hit", -1, 0f);
            mouse.z = 10.0f; // Set this to be the distance you want the object to be placed in front of the camera.
            critical.transform.position = Camera.main.ScreenToWorldPoint(mouse); 
            candies_2 += (candies_per_click * 50);
            lifetime_candies += (candies_per_click * 50);
        }

        ++cps_detect;
        ++clicks;
        ++global_clicks;

        lifetime_candies += candies_per_click;
        session_candies += candies_per_click;
        candies_2 += candies_per_click;

        

        experience += exp_per_click;
        clicked.SetTrigger("Active");
        // Each click refills the combo timer to the current window length.
        timer = time;
        pp.Play();

        
    }

    
    public void ExitGame()
    {
        Application.Quit();
    }
    public void ResetCps()
    {
        cps = 0;
    }
    public void OpenWebsite()
    {
        Application.OpenURL("https://freesfx.co.uk/");
    }
    
}
