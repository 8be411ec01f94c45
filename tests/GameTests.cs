// One test a job of ../shared/JOBS.md, through the example's scene as the game runs it, and CurrencyExchange's rules.
using System;
using System.IO;
using System.Linq;
using LormeDor.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs each game rule through a full Scene, driven by the same text commands the console uses, and
/// checks CurrencyExchange's formatting on its own. Every test builds its scene with Start(), which
/// points Application's static save path at a fresh temp folder; Restart saves with "exit" and
/// loads a new scene from that folder. Because that path is static and shared, the assembly-wide
/// attribute runs the tests one at a time. Fields are often set directly and then followed by
/// scene.Frame(), so the next command sees the updated state.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own empty folder and never
    /// sees another test's save.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("candy").FullName;

    /// <summary>
    /// Deletes the folder recursively, including any candies.save the test wrote.
    /// </summary>
    public void Dispose() => Directory.Delete(folder, true);

    Scene Start()
    {
        // Set before the Scene exists, so loading and saving both use this test's folder.
        Application.persistentDataPath = folder;
        Scene scene = new Scene();
        scene.Awake();
        scene.Start();
        return scene;
    }

    Scene Restart(Scene scene)
    {
        // "exit" saves and ends the old scene; the new scene then loads that save.
        scene.Command("exit");
        return Start();
    }

    [Fact]
    public void CurrencyExchangeShortensAmountsAndNamesTheCurrency()
    {
        CurrencyExchange exchange = CurrencyExchange.Instance;
        // The "0.##" format keeps at most two decimals, so 12.345 is shown as 12.35 with no
        // suffix.
        Assert.Equal("12.35 candies", exchange.GetCurrencyIntoString(12.345, 1));
        Assert.Equal("1.5K candies/s", exchange.GetCurrencyIntoString(1500, 2));
        Assert.Equal("2M candies/click", exchange.GetCurrencyIntoString(2e6, 3));
        Assert.Equal("$3.25B", exchange.GetCurrencyIntoString(3.25e9, 4));
        // Rounding to two places happens before each check against 1000. After three divisions the
        // value is 999.999, which rounds to 1000, so it is divided once more to 0.999999. The
        // "0.##" format turns that into 1, giving "1T".
        Assert.Equal("1T", exchange.GetCurrencyIntoString(999.999e9, 5));
        // The loop stops at the last suffix. 1e36 divided eleven times leaves 1000, which is shown
        // as "1000Dc" rather than moving to a higher unit.
        Assert.Equal("1000Dc", exchange.GetCurrencyIntoString(1e36, 5));
    }

    [Fact]
    public void ClickingAddsCandiesWithComboCriticalsAndTheFastClickWarning()
    {
        Scene scene = Start();
        scene.Command("click");
        // One click at the start gives 3.54 candies and 1 experience. Two clicks give the 7.08
        // that the stats test expects.
        Assert.Equal(3.54, scene.money.candies_2, 6);
        Assert.Equal(1, scene.money.experience);
        scene.Command("click 10");
        Assert.Equal(2, scene.money.combo);
        // Six seconds without clicking brings the combo back from 2 to 1.
        scene.Command("wait 6");
        Assert.Equal(1, scene.money.combo);
        Assert.Equal("Level 2   0/12", scene.money.level_display.text);

        double before = scene.money.candies_2;
        scene.Command("click");
        double perClick = scene.money.candies_2 - before;
        scene.money.upgrades[1].count = 100;
        // A frame is run so the edited upgrade count takes effect before the next click.
        scene.Frame();
        scene.Command("click");
        // With upgrades[1] at 100, one click is expected to add 52 times the gain of the click
        // just before it.
        Assert.Equal(before + 52 * perClick, scene.money.candies_2, 6);

        scene.Command("wait 1");
        // 100 clicks in one second stays under the warning; the 101 clicks below raise it.
        scene.Command("click 100");
        scene.Command("wait 1");
        Assert.False(scene.warningPanel.activeSelf);
        scene.Command("click 101");
        scene.Command("wait 1");
        Assert.True(scene.warningPanel.activeSelf);
        scene.Command("ok");
        // After "ok", the panel is expected to stay hidden once two more seconds have passed.
        scene.Command("wait 2");
        Assert.False(scene.warningPanel.activeSelf);
    }

    [Fact]
    public void GeneratorsAreBoughtByAmountWithMoneyAndLevel()
    {
        Scene scene = Start();
        InvManager lollipop = scene.gens[0];
        // With no money the buy button is not interactable, and the command reports that instead
        // of buying.
        Assert.StartsWith("buy 1: the button is not interactable", scene.Command("buy 1"));
        scene.money.money = 1000;
        scene.Frame();
        scene.Command("buy 1");
        Assert.Equal(1, lollipop.count);
        Assert.Equal(985, scene.money.money);
        // The first lollipop costs $15 (1000 − 985), and the next is shown at $17.25, a 1.15 rise.
        Assert.Equal(("1", "Cost: $17.25"), (lollipop.count_display.text, lollipop.cost_info.text));
        scene.Command("amount");
        Assert.Equal("Buy x10", scene.logic.display_amount.text);
        scene.Command("buy 1");
        Assert.Equal(11, lollipop.count);
        scene.Command("amount");
        scene.Command("amount");
        Assert.Equal("Buy MAX", scene.logic.display_amount.text);
        // In MAX mode, amount holds how many lollipops the current money can buy.
        long most = lollipop.amount;
        scene.Command("buy 1");
        Assert.Equal(11 + most, lollipop.count);
        // A MAX purchase leaves money that is still non-negative but below the next unit's cost.
        Assert.True(scene.money.money >= 0 && scene.money.money < lollipop.cost);

        // The second generator stays locked by level, not money, even with $1000 or more.
        Assert.Equal("Required level: 3", scene.gens[1].cost_info.text);
        Assert.StartsWith("buy 2: the button is not interactable", scene.Command("buy 2"));
        Assert.Equal(0, scene.gens[1].count);
    }

    [Fact]
    public void GeneratorsProduceEveryTenthOfASecond()
    {
        Scene scene = Start();
        scene.gens[0].count = 10;
        scene.Frame();
        // 10 lollipops produce 1 candy per second.
        Assert.Equal("1 candies/s", scene.mps.candiespersec_display.text);
        double before = scene.money.candies_2;
        // Two seconds of ticks every tenth of a second add exactly 2 candies.
        scene.Command("wait 2");
        Assert.Equal(before + 2, scene.money.candies_2, 6);
    }

    [Fact]
    public void OfflineEarningsShowAfterARestartAndAreCollectedOnce()
    {
        Scene first = Start();
        first.Command("close");
        first.gens[0].count = 10;
        first.Command("exit");
        Scene scene = new Scene();
        scene.Awake();
        // Awake has loaded the save, and Start has not yet worked out the offline time. Moving
        // oldDate back one hour here makes the gap one hour: 10 candies/s × 3600 s = 3.6K.
        scene.mps.oldDate = scene.mps.oldDate.AddHours(-1);
        scene.Start();
        Assert.True(scene.offlinePanel.activeSelf);
        Assert.Equal("When you were offline you've earned 3.6K candies", scene.mps.Offline_production_display.text);
        double before = scene.money.candies_2;
        scene.Command("collect");
        // The upper bound allows for the few extra seconds of real time that pass while the test
        // runs.
        Assert.InRange(scene.money.candies_2 - before, 3600, 3610);
        Assert.False(scene.offlinePanel.activeSelf);
        // Collecting hides the panel, so a second collect is refused.
        Assert.StartsWith("collect: its panel is not shown", scene.Command("collect"));
    }

    [Fact]
    public void SellingTurnsCandiesIntoMoneyAndQuickSellIsBoughtOnce()
    {
        Scene scene = Start();
        scene.money.candies_2 = 250;
        scene.Frame();
        scene.Command("sell");
        // Selling one candy gives $0.5.
        Assert.Equal((249, 0.5), (scene.money.candies_2, scene.money.money));
        scene.Command("sellamount");
        scene.Command("sellamount");
        scene.Command("sell");
        scene.Command("sell");
        // Two presses of sellamount switch to selling 100 at a time. Two sells take 200 of the 249
        // candies and add $100.
        Assert.Equal((49, 100.5), (scene.money.candies_2, scene.money.money));
        // 49 candies are fewer than the 100-candy step, so the button is not interactable.
        Assert.StartsWith("sell: the button is not interactable", scene.Command("sell"));
        scene.Command("sellamount");
        Assert.Equal("Sell MAX", scene.sell.amount_display.text);
        scene.Command("sell");
        // MAX sells all 49 remaining candies: 49 × 0.5 = 24.5, bringing money from 100.5 to 125.
        Assert.Equal((0, 125), (scene.money.candies_2, scene.money.money));

        Assert.StartsWith("buyquick: the button is not interactable", scene.Command("buyquick"));
        Assert.StartsWith("quicksell: the button is not interactable", scene.Command("quicksell"));
        scene.money.money = 600000;
        scene.Frame();
        scene.Command("buyquick");
        Assert.Equal("You've already bought this upgrade!", scene.sell.quick_buy_text.text);
        // Quick sell is bought only once; the button stays off afterwards.
        Assert.StartsWith("buyquick: the button is not interactable", scene.Command("buyquick"));
        scene.money.candies_2 = 1000;
        scene.Command("quicksell");
        Assert.Equal((0, 100500), (scene.money.candies_2, scene.money.money));
    }

    [Fact]
    public void UpgradesCostMoreReachTheirEffectsAndMaxOut()
    {
        Scene scene = Start();
        Upgrades power = scene.money.upgrades[0];
        scene.money.candies_2 = 1e6;
        scene.Frame();
        scene.Command("power");
        // The first power upgrade costs 50 candies, and the next is shown at 125.
        Assert.Equal(1e6 - 50, scene.money.candies_2);
        Assert.Equal("Cost: 125 candies", power.Cost_display.text);
        Assert.Equal(31, scene.money.power_click_multiplier);
        // At count 9, one more purchase reaches the cap, and the button then turns off.
        power.count = 9;
        scene.Frame();
        scene.Command("power");
        Assert.Equal("You have maxed this upgrade", power.Cost_display.text);
        Assert.StartsWith("power: the button is not interactable", scene.Command("power"));

        // The up items cost candy juice, so with 0 CJ the button is off even when money is high.
        scene.ps.CJ = 0;
        scene.money.money = 1e6;
        scene.Frame();
        Assert.StartsWith("up 1 1: the button is not interactable", scene.Command("up 1 1"));
        scene.Command("menu money");
        Assert.Equal("$1M", scene.menu.display_current_money.text);
        scene.Command("menu cj");
        Assert.Equal("0 CJ", scene.menu.display_current_money.text);
        scene.Command("menu candies");
        Assert.Equal("809.22K candies", scene.menu.display_current_money.text);
        scene.ps.CJ = 8;
        scene.Frame();
        // The four up items for the first generator together use exactly the 8 CJ given here.
        foreach (string up in new[] { "up 1 1", "up 1 2", "up 1 3", "up 1 4" }) scene.Command(up);
        InvManager lollipop = scene.gens[0];
        Assert.Equal(25, lollipop.bonus_count);
        Assert.Equal(0.1 * 56 * 3.8, lollipop.tick_value, 9);
        Assert.Equal(15 * 0.0001, lollipop.base_cost, 9);
        Assert.Equal(0, scene.ps.CJ);
        scene.money.money = 1e6;
        scene.Frame();
        // Buying the cost item again stacks another ×0.0001 on base_cost.
        scene.Command("up 1 3");
        Assert.Equal(15 * 0.0001 * 0.0001, lollipop.base_cost, 12);
    }

    [Fact]
    public void ChallengesGiveTheirRewardsAndTheEndShowsUntilContinue()
    {
        Scene scene = Start();
        // A reward cannot be claimed until the challenges panel has been opened.
        Assert.StartsWith("reward 1: its panel is not shown", scene.Command("reward 1"));
        scene.Command("challenges");
        foreach (InvManager gen in scene.gens) gen.count = 10;
        scene.money.global_clicks = 100;
        scene.money.lifetime_candies = 1e4;
        scene.Frame();
        Assert.Equal(("Buy 10 Lollipops", "10 / 10"), (scene.challenges[0].display_info.text, scene.challenges[0].display_progress.text));
        foreach (string reward in new[] { "reward 1", "reward 2", "reward 3", "reward 4" }) scene.Command(reward);
        Assert.Equal(0.4, scene.gens[0].base_tick_value, 9);
        Assert.Equal(2, scene.gens[1].base_tick_value, 9);
        Assert.Equal(2, scene.money.power_click_multiplier);
        Assert.Equal(2, scene.money.level);
        Assert.Equal("Completed 4 / 13", scene.challs.global_progress.text);
        Assert.StartsWith("reward 1: the button is not interactable", scene.Command("reward 1"));
        scene.money.global_clicks = 2000;
        scene.Frame();
        scene.Command("reward 2");
        // With 2000 clicks, the click challenge pays out again, raising its multiplier from 2 to 4
        // and then to 7.
        Assert.Equal(4, scene.money.power_click_multiplier_challenges);
        scene.Command("reward 2");
        Assert.Equal(7, scene.money.power_click_multiplier_challenges);
        // The challenge multiplier survives the restart and is applied to power_click_multiplier.
        scene = Restart(scene);
        Assert.Equal(7, scene.money.power_click_multiplier);

        // Setting every challenge past its last goal shows "All done!" and brings up the end
        // panel.
        foreach (Challanges chall in scene.challenges) chall.current_goal = chall.goal.Length;
        scene.Frame();
        Assert.Equal("All done!", scene.challenges[3].display_info.text);
        Assert.True(scene.endPanel.activeSelf);
        scene.Command("continue");
        // The end panel is expected to stay hidden one second after "continue".
        scene.Command("wait 1");
        Assert.False(scene.endPanel.activeSelf);
    }

    [Fact]
    public void PrestigeTurnsTheRunIntoCandyJuice()
    {
        Scene scene = Start();
        scene.money.session_candies = 1e5;
        scene.Frame();
        // 1e5 candies this run is not enough; prestige does not reset.
        scene.Command("prestige");
        Assert.Equal(0, scene.ps.resets);
        scene.money.session_candies = scene.money.candies_2 = 1e8;
        scene.money.money = 50;
        scene.gens[0].count = 5;
        scene.Frame();
        // 1e8 session candies with this state is shown as 52 CJ to collect.
        Assert.Equal("Reset and collect: \n52 CJ", scene.ps.Cj_toCollect.text);
        scene.Command("prestige");
        Assert.Equal((52, 1), (scene.ps.CJ, scene.ps.resets));
        // Prestige clears money, candies, the session total and the generators.
        Assert.Equal((0, 0, 0, 0), (scene.money.money, scene.money.candies_2, scene.money.session_candies, scene.gens[0].count));
        Assert.Equal("Current candy value: $26.5", scene.sell.current_worth.text);
    }

    [Fact]
    public void QuittingSavesAndTheNextStartRestoresTheGame()
    {
        Scene first = Start();
        Assert.Equal((1, 0), (first.money.level, first.money.global_clicks));
        // No save exists until the game quits.
        Assert.False(File.Exists(Path.Combine(folder, "candies.save")));
        first.Command("click 12");
        first.Command("challenges");
        // The entered code is saved and restored as the entry's text.
        first.Command("code LOFRCDS");
        first.money.money = 600000;
        first.Frame();
        first.Command("buyquick");
        first.Command("buy 1");
        first.ps.CJ = 1000;
        first.ps.resets = 2;
        first.challenges[2].current_goal = 1;
        first.challs.endgame = 1;
        first.Frame();
        first.Command("up 1 1");
        // "exit" ends the scene and writes the save read by the next Awake.
        first.Command("exit");
        Assert.True(first.ended);

        Scene scene = new Scene();
        // Only Awake is called, so the values compared below come straight from the save, before
        // Start changes anything.
        scene.Awake();
        Money was = first.money, now = scene.money;
        Assert.Equal((was.level, was.experience, was.candies_2, was.money, was.power_click_multiplier), (now.level, now.experience, now.candies_2, now.money, now.power_click_multiplier));
        Assert.Equal((was.lifetime_money, was.lifetime_candies, was.global_clicks, was.session_candies), (now.lifetime_money, now.lifetime_candies, now.global_clicks, now.session_candies));
        Assert.Equal((was.osc, "LOFRCDS"), (now.osc, now.code_entry.text));
        Assert.Equal(first.gens.Select(g => (g.count, g.base_tick_value)), scene.gens.Select(g => (g.count, g.base_tick_value)));
        Assert.Equal(first.challenges.Select(c => c.current_goal), scene.challenges.Select(c => c.current_goal));
        Assert.Equal(first.challs.up_items.Select(u => u.count), scene.challs.up_items.Select(u => u.count));
        // CJ is 999 because "up 1 1" spent 1 of the 1000, and opened is 1 because the challenges
        // panel was opened.
        Assert.Equal((999, 2, 1, 1), (scene.ps.CJ, scene.ps.resets, scene.challs.endgame, scene.challs.opened));
        // The saved currentDate becomes the next run's oldDate, from which offline time is
        // measured.
        Assert.Equal(first.mps.currentDate, scene.mps.oldDate);
    }

    [Fact]
    public void StatsShowTheLifetimeAndSupportCodesChangeTheGame()
    {
        Scene scene = Start();
        scene.Command("click 2");
        scene.Command("sell");
        // Selling does not lower lifetime candies; it still shows the 7.08 from the two clicks.
        Assert.Equal(("Lifetime money: $0.5", "Lifetime candies: 7.08 candies", "Lifetime clicks: 2", "Candies this run: 7.08 candies", "Total resets: 0"),
            (scene.stats.lifetime_money.text, scene.stats.lifetime_candies.text, scene.stats.lifetime_clicks.text, scene.stats.session_candies.text, scene.stats.Resets.text));
        scene.Command("code GIMMEAE");
        Assert.True(scene.codePanel.activeSelf);
        // The code shows its panel and sets these multipliers and the pink sprites.
        Assert.Equal((77777777.777, 50, 0.000001), (scene.gens[7].tick_v_multiplier, scene.money.exp_per_click, scene.challs.up_items[0].discount));
        Assert.Equal(("pink", "pink"), (scene.gens[0].Bg_img.sprite.name, scene.gens[0].production.image.sprite.name));
        scene.Command("code LOFRCDS");
        Assert.Equal((23.333, 10, "magenta"), (scene.gens[0].tick_v_multiplier, scene.money.exp_per_click, scene.gens[0].Bg_img.sprite.name));
        // The lowercase entry hides the panel and is expected to reset the multipliers to 1 and
        // the sprites to normal.
        scene.Command("code gimmeae");
        Assert.False(scene.codePanel.activeSelf);
        Assert.Equal((1, 1, 1), (scene.gens[0].tick_v_multiplier, scene.money.exp_per_click, scene.challs.up_items[0].discount));
        Assert.Equal(("normal", "normal"), (scene.gens[0].Bg_img.sprite.name, scene.gens[0].production.image.sprite.name));
    }

    [Fact]
    public void MusicMutesUnmutesAndStaysMutedAfterARestart()
    {
        Scene scene = Start();
        // Muting switches both the music and the button's sprite.
        scene.Command("mute");
        Assert.Equal((true, "muted"), (scene.ma.bgmusic.mute, scene.ma.button.image.sprite.name));
        scene.Command("mute");
        Assert.Equal((false, "unmuted"), (scene.ma.bgmusic.mute, scene.ma.button.image.sprite.name));
        scene.Command("mute");
        // The muted state is saved and is still muted after the restart.
        scene = Restart(scene);
        Assert.Equal((true, "muted"), (scene.ma.bgmusic.mute, scene.ma.button.image.sprite.name));
    }

    [Fact]
    public void TheWelcomeClosesAndStaysClosedAfterARestart()
    {
        Scene scene = Start();
        Assert.True(scene.welcomePanel.activeSelf);
        // Closing the welcome panel is saved, so it stays hidden after the restart.
        scene.Command("close");
        Assert.False(scene.welcomePanel.activeSelf);
        scene = Restart(scene);
        Assert.False(scene.welcomePanel.activeSelf);
    }

    [Fact]
    public void EscapeSavesAndEndsAndTheWebsiteLinkOpens()
    {
        Scene scene = Start();
        // The link is recorded in Application.openedURL, and the game keeps running.
        scene.Command("website");
        Assert.Equal("https://freesfx.co.uk/", Application.openedURL);
        Assert.False(scene.ended);
        // Escape saves, then quits and ends the scene.
        Assert.EndsWith("The game has quit.", scene.Command("escape"));
        Assert.True(File.Exists(Path.Combine(folder, "candies.save")));
    }
}
