/*
 * Saves the game on quit and restores it in Awake, so the saved values are in place before any
 * Start or Update reads them. When there is no save data, Awake returns early and the scene's
 * default values stay.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameDataLoader : MonoBehaviour
{
    public Money money;
    public MoneyPerSec mps;
    public Welcome welcome;
    public Chall_holder challs;
    public PrestigeSystem ps;
    public MuteAudio ma;

    void OnApplicationQuit()
    {
        // currentDate is set to the quit time before saving, because GameData stores it as the
        // save time. The next launch subtracts it from its own start time.
        mps.currentDate = System.DateTime.Now;
        SaveLoadData.SaveData(money, mps, welcome, challs, ps);
        
    }

    void Awake ()
    {
        GameData data = SaveLoadData.LoadData();
        if (data == null) return;
        welcome.if_closed = data.if_close;
        Debug.Log(welcome.if_closed);
        challs.endgame = data.endgame;
        challs.opened = data.chall_opened;
        money.level = data.level;
        money.osc = data.quick_sell;
        money.money = data.Cmoney;
        money.music = data.ismusic;
        money.candies_2 = data.candies;
        // Money.Update recomputes power_click_multiplier every frame from upgrades and the
        // challenge term, so this restored value is replaced on the first frame.
        money.power_click_multiplier = data.power_c_multiplier;
        money.code_entry.text = data.support_code;
        money.experience = data.exp;
        money.lifetime_money = data.lifetime_m;
        money.global_clicks = data.lifetime_clicks;
        money.session_candies = data.session_c;
        money.lifetime_candies = data.lifetime_c;
        mps.items[0].count = data.count1;
        mps.items[1].count = data.count2;
        mps.items[2].count = data.count3;
        mps.items[3].count = data.count4;
        mps.items[4].count = data.count5;
        mps.items[5].count = data.count6;
        mps.items[6].count = data.count7;
        mps.items[7].count = data.count8;
        mps.oldDate = data.current_Date;

        for (int i = 0; i < challs.items.Length; ++i)
        {

            // Restores by index. data.goals needs at least as many entries as challs.items, or
            // this throws; the same applies to tickV and upgrades_count below.
            challs.items[i].current_goal = data.goals[i];
        }
        for (int i = 0; i < mps.items.Length; ++i)
        {

            mps.items[i].base_tick_value = data.tickV[i];
        }
        // money.music being true means muted, so the flag feeds AudioSource.mute directly and
        // selects the matching sprite.
        ma.bgmusic.mute = money.music;
        if(money.music == true)
        {
            ma.button.image.sprite = ma.muted;
        }
        else
        {
            ma.button.image.sprite = ma.unmuted;
        }
        for (int i = 0; i < challs.up_items.Length; ++i)
        {
            challs.up_items[i].count = data.upgrades_count[i];

        }
        ps.CJ = data.CandyJuice;
        ps.resets = data.T_resets;
    }

}
