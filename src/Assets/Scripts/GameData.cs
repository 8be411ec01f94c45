/*
 * A serializable snapshot of the saved game. The constructor copies progress from Money,
 * MoneyPerSec, Welcome, Chall_holder and PrestigeSystem into plain fields and arrays. SaveLoadData
 * writes this object, and GameDataLoader copies its fields back one by one in Awake. A field added
 * here therefore also needs a matching restore line in the loader.
 */
using UnityEngine;

[System.Serializable]

public class GameData
{
    public int level;
    public bool if_close;
    public double candies;
    public long exp;
    public double Cmoney;
    public double power_c_multiplier;
    public double power_c_multiplier2;
    /// <summary>
    /// These are the owned counts of the first eight investments. The constructor reads
    /// mps.items[0] through mps.items[7], so fewer than eight items throws.
    /// </summary>
    public int count1;
    public int count2;
    public int count3;
    public int count4;
    public int count5;
    public int count6;
    public int count7;
    public int count8;
    /// <summary>
    /// Holds each challenge's current_goal, in the order of Chall_holder.items. The loader restores
    /// them by the same index.
    /// </summary>
    public long[] goals;
    /// <summary>
    /// The quit time, which GameDataLoader stamps just before saving. On the next load it becomes
    /// MoneyPerSec.oldDate, the start point for offline earnings.
    /// </summary>
    public System.DateTime current_Date;
    public double lifetime_m;
    public double lifetime_c;
    public double session_c;
    public long lifetime_clicks;
    public bool quick_sell;
    public bool ismusic;
    public double[] tickV;
    public int[] upgrades_count;
    public double CandyJuice;
    public long T_resets;
    /// <summary>
    /// The code entry text is saved so that an entered code stays in effect after a restart;
    /// PlayerStats checks it every frame.
    /// </summary>
    public string support_code;
    public int endgame;
    public int chall_opened;



    public GameData(Money money, MoneyPerSec mps, Welcome welcome, Chall_holder challs, PrestigeSystem ps)
    {
        if_close = welcome.if_closed;
        chall_opened = challs.opened;
        quick_sell = money.osc;
        level = money.level;
        ismusic = money.music;
        candies = money.candies_2;
        Cmoney = money.money;
        power_c_multiplier = money.power_click_multiplier;
        exp = money.experience;
        lifetime_m = money.lifetime_money;
        lifetime_clicks = money.global_clicks;
        lifetime_c = money.lifetime_candies;
        session_c = money.session_candies;
        support_code = money.code_entry.text;

        count1 = mps.items[0].count;
        count2 = mps.items[1].count;
        count3 = mps.items[2].count;
        count4 = mps.items[3].count;
        count5 = mps.items[4].count;
        count6 = mps.items[5].count;
        count7 = mps.items[6].count;
        count8 = mps.items[7].count;

        current_Date = mps.currentDate;
        endgame = challs.endgame;

        goals = new long[challs.items.Length];
        for (int i = 0; i < challs.items.Length; ++i)
        {
            goals[i] = challs.items[i].current_goal;

        }
        // Base tick values are saved because challenge rewards multiply them. The effective
        // tick_value is rebuilt each frame from these and the upgrades.
        tickV = new double[mps.items.Length];
        for (int i = 0; i < mps.items.Length; ++i)
        {
            tickV[i] = mps.items[i].base_tick_value;

        }

        // Upgrade levels, in the order of Chall_holder.up_items.
        upgrades_count = new int[challs.up_items.Length];
        for (int i = 0; i < challs.up_items.Length; ++i)
        {
            upgrades_count[i] = challs.up_items[i].count;

        }
        T_resets = ps.resets;
        CandyJuice = ps.CJ;

    }

}
