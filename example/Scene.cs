// Plays Unity's part for Candy Clicker: builds the scene in code, as Unity's scene file and inspector would,
// sends Awake, Start, Update and OnApplicationQuit, steps the coroutines, and passes presses to the buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Construction only wires objects together. Callers must call Awake and then Start before Command
/// or Frame, because Frame runs the updates array that Start fills. After that, each accepted
/// command advances time by whole frames of FrameStep seconds.
/// </summary>
public class Scene
{
    // The invented values, all in one place.
    // Generators: name, base cost, cost multiplier, base production a second, required level.
    static readonly (string name, double cost, double multiplier, double tick, int level)[] generatorValues =
    {
        ("Lollipop", 15, 1.15, 0.1, 1), ("Gummy bear", 100, 1.15, 1, 3), ("Chocolate bar", 1100, 1.15, 8, 5),
        ("Candy cane", 12000, 1.15, 47, 8), ("Jelly bean", 130000, 1.15, 260, 12), ("Marshmallow", 1.4e6, 1.15, 1400, 16),
        ("Toffee", 2e7, 1.15, 7800, 20), ("Cotton candy", 3.3e8, 1.15, 44000, 25),
    };
    // Upgrades: name, description, type (1 candies, 2 candy juice, 3 money), base cost, cost multiplier, max count.
    // Money.upgrades: [0] power click, [1] critical chance, [2] combo.
    static readonly (string name, string about, int type, double cost, double multiplier, int max)[] clickUpgradeValues =
    {
        ("Power click", "+30 click power", 1, 50, 2.5, 10), ("Critical", "+1% critical chance", 1, 200, 1.6, 25),
        ("Combo", "+1 combo multiplier", 1, 500, 3, 4),
    };
    // InvManager.up: [0] production multiplier, [1] bonus count, [2] cost discount, [3] x3.8 production.
    static readonly (string name, string about, int type, double cost, double multiplier, int max)[] generatorUpgradeValues =
    {
        ("Production multiplier", "production x55 more", 2, 1, 2, 10), ("Bonus count", "+25 free generators", 2, 2, 2, 10),
        ("Cost discount", "generators cost less", 3, 1e5, 10, 3), ("x3.8 production", "production x3.8", 2, 5, 3, 5),
    };
    /// <summary>
    /// This is the single candy juice boost. Upgrade passes it no generator, so as ps.up it acts on
    /// all of gens, and its "boost" command calls tick_value_multiplier.
    /// </summary>
    static readonly (string name, string about, int type, double cost, double multiplier, int max) boostValue =
        ("Candy juice boost", "+30% candy juice boost", 2, 10, 2, 10);
    // Challenges: type (1 one generator, 2 clicks, 3 candies produced, 4 all generators), goals, rewards.
    static readonly (int type, double[] goals, double[] rewards)[] challengeValues =
    {
        (1, new double[] { 10, 25, 50, 100 }, new double[] { 2, 2, 3, 3 }), (2, new double[] { 100, 500, 2000 }, new double[] { 1, 2, 3 }),
        (3, new double[] { 1e4, 1e6, 1e8 }, new double[] { 1, 2, 3 }), (4, new double[] { 10, 25, 50 }, new double[] { 2, 3, 4 }),
    };
    /// <summary>
    /// Time.deltaTime for every frame, so ten frames make one second of game time.
    /// </summary>
    public const float FrameStep = 0.1f;
    public const string Help = "commands: click [times], buy 1-8, amount, sell, sellamount, buyquick, quicksell, power, critical, combo, " +
        "up 1-8 1-4, boost, menu candies|money|cj, challenges, reward 1-4, continue, prestige, mute, close, collect, ok, " +
        "website, exit, escape, code TEXT, wait SECONDS, help";

    public readonly GameDataLoader loader;
    public readonly Welcome welcome;
    public readonly Money money;
    public readonly MoneyPerSec mps;
    public readonly InvBuyLogic logic;
    /// <summary>
    /// One InvManager per generatorValues entry, in the same order, so "buy 3" reaches gens[2], the
    /// Chocolate bar.
    /// </summary>
    public readonly InvManager[] gens;
    public readonly SellScript sell;
    public readonly PlayerStats stats;
    public readonly PrestigeSystem ps;
    public readonly Upgrades_Curr_display menu;
    /// <summary>
    /// One per challengeValues entry; its chall_type, 1 to 4, names its "reward" command.
    /// </summary>
    public readonly Challanges[] challenges;
    public readonly Chall_holder challs;
    public readonly EndGame end;
    public readonly MuteAudio ma;
    public readonly GameObject welcomePanel, offlinePanel, warningPanel, endPanel, codePanel, challengesPanel;
    /// <summary>
    /// Set by Frame right after OnApplicationQuit is sent; Program stops reading input once it is
    /// true.
    /// </summary>
    public bool ended;

    /// <summary>
    /// Every MonoBehaviour made through Script, in creation order. Send, the updates array and the
    /// coroutine pass all follow this order.
    /// </summary>
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Changes reads these in registration order, and skips a read while its panel is hidden.
    /// </summary>
    readonly List<(string label, GameObject panel, Func<string> read)> screen = new List<(string, GameObject, Func<string>)>();
    /// <summary>
    /// The last value printed for each label. It holds null while the label is hidden or
    /// unreadable, so a label that reappears with the same text is printed again.
    /// </summary>
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// Keyed by the normalized typed command; registering a key again replaces the earlier entry.
    /// </summary>
    readonly Dictionary<string, (Button button, GameObject panel, Action press)> buttons = new Dictionary<string, (Button, GameObject, Action)>();
    /// <summary>
    /// Filled once by Start, and holds only scripts that have an Update method.
    /// </summary>
    Action[] updates;

    public Scene()
    {
        // A fixed seed makes every Random.Range sequence repeat from run to run.
        UnityEngine.Random.InitState(7);
        // Application and Input are static, so without these resets a second Scene in the same
        // process would inherit a quit request, an opened link or a held key.
        Application.quitRequested = false;
        Application.openedURL = null;
        Input.keysDown.Clear();
        // Shared as every generator's bg_sprites; stats.magenta_bg is the same object as
        // backgrounds[1].
        Sprite[] backgrounds = { new Sprite("normal"), new Sprite("magenta"), new Sprite("pink") };

        // Panels register first, so their shown or hidden lines head every Changes output. Only
        // the welcome and challenges panels start shown.
        welcomePanel = Panel("welcome panel", true);
        offlinePanel = Panel("offline earnings panel", false);
        warningPanel = Panel("fast-click warning panel", false);
        endPanel = Panel("end game panel", false);
        codePanel = Panel("code active panel", false);
        challengesPanel = Panel("challenges panel", true);
        challengesPanel.AddComponent<Animator>().Play("Idle_p");

        // The order of the Updates: what a script reads is set earlier in the same frame.
        loader = Script<GameDataLoader>();
        stats = Script<PlayerStats>();
        welcome = Script<Welcome>();
        money = Script<Money>();
        logic = Script<InvBuyLogic>();
        // ToArray runs the Select at once, so the eight InvManagers join scripts here, between
        // logic and mps, and update in generator order.
        gens = generatorValues.Select(v => Script<InvManager>()).ToArray();
        mps = Script<MoneyPerSec>();
        ps = Script<PrestigeSystem>();
        sell = Script<SellScript>();
        menu = Script<Upgrades_Curr_display>();
        challenges = challengeValues.Select(v => Script<Challanges>()).ToArray();
        challs = Script<Chall_holder>();
        end = Script<EndGame>();
        ma = Script<MuteAudio>();
        // These three scripts are kept in no field, but being in scripts still gives them Awake,
        // Start, Update and coroutine steps.
        Script<O_C_panels>().panel = challengesPanel;
        Script<Challanges2>().money = money;
        RoundStuff round = Script<RoundStuff>();
        round.money = money;
        round.items = gens;

        loader.money = money; loader.mps = mps; loader.welcome = welcome; loader.challs = challs; loader.ps = ps; loader.ma = ma;
        welcome.panel = welcomePanel;
        // "close" works only while the welcome panel is shown, since Press checks the panel.
        AddButton("close", null, welcomePanel, welcome.Close_info);

        money.candies_display = Label("candies");
        money.money_display = Label("money");
        money.candies_per_click_display = Label("per click");
        money.level_display = Label("level");
        money.display_bonuses = Label("bonuses");
        money.display_combo = Label("click combo");
        money.progressbar = Make<Scrollbar>();
        money.combobar = Make<Scrollbar>();
        money.Click_button = NewButton();
        money.Click_button.gameObject.AddComponent<Animator>();
        AddButton("click", money.Click_button, null, money.Clicked);
        money.pp = Make<ParticleSystem>();
        // Tagged "critical", so GameObject.FindGameObjectWithTag("critical") returns it while it
        // is active; no field keeps it.
        new GameObject("Critical", "critical").AddComponent<Animator>();
        money.warning = warningPanel;
        // "ok" works only while the warning panel is shown; it resets the click rate and then
        // hides the panel.
        AddButton("ok", null, warningPanel, () => { money.ResetCps(); warningPanel.SetActive(false); });
        money.code_entry = Make<InputField>();
        AddButton("website", null, null, money.OpenWebsite);
        AddButton("exit", null, null, money.ExitGame);
        // clickKeys and clickBuys pair by index with clickUpgradeValues. For example, "critical"
        // is index 1 and calls Critical_upgrade on money.upgrades[1]. A method name that does not
        // exist makes CreateDelegate throw during construction.
        string[] clickKeys = { "power", "critical", "combo" };
        string[] clickBuys = { "Power_click_multiplier", "Critical_upgrade", "Combo_upgrade" };
        money.upgrades = clickUpgradeValues.Select((v, u) => Upgrade(v, null, clickKeys[u], clickBuys[u])).ToArray();

        mps.money = money; mps.welcome = welcome; mps.panel = offlinePanel; mps.items = gens;
        mps.candiespersec_display = Label("production");
        mps.Offline_production_display = Label("offline earnings", offlinePanel);
        mps.datetime = Make<Text>();
        // Collects first and hides second, so the collection runs while the offline panel is still
        // active.
        AddButton("collect", null, offlinePanel, () => { mps.Collect_offline_products(); offlinePanel.SetActive(false); });

        logic.money = money; logic.items = gens;
        logic.display_amount = Label("buy amount");
        AddButton("amount", null, null, logic.SwitchButton);

        // Indexed by upgrade position, so "up N 1" and "up N 4" both call tick_value_multiplier,
        // each on its own Upgrades.
        string[] buys = { "tick_value_multiplier", "bonus_count", "Money_discount", "tick_value_multiplier" };
        for (int i = 0; i < gens.Length; i++)
        {
            InvManager gen = gens[i];
            (gen.item_name, gen.base_cost2, gen.cost_multipler, gen.base_tick_value, gen.required_lvl) = generatorValues[i];
            // base_cost starts at the value just deconstructed into base_cost2.
            gen.base_cost = gen.base_cost2;
            gen.money = money; gen.logic = logic;
            gen.income_info = Make<Text>(); gen.cost_info = Make<Text>(); gen.count_display = Make<Text>();
            // gen is declared inside the loop, so each closure reads its own generator.
            Show($"buy {i + 1}", null, () => $"{gen.item_name} x{gen.count_display.text} | {gen.cost_info.text} | {gen.income_info.text}");
            gen.buy = NewButton();
            AddButton($"buy {i + 1}", gen.buy, null, gen.PurchaseItem);
            gen.production = NewButton();
            gen.Unknown = new Sprite("unknown"); gen.Known = new Sprite(gen.item_name);
            gen.bg_sprites = backgrounds;
            gen.Bg_img = Make<Image>(); gen.Inv_img = Make<Image>();
            // The key text reads i while ToArray runs, still inside this pass of the loop, so the
            // third generator's fourth upgrade gets "up 3 4".
            gen.up = generatorUpgradeValues.Select((v, u) => Upgrade(v, gen, $"up {i + 1} {u + 1}", buys[u])).ToArray();
        }
        // Reports the first generator's sprites only.
        Show("look", null, () => $"background {gens[0].Bg_img.sprite?.name}, production {gens[0].production.image.sprite?.name}");

        sell.prestiges = ps; sell.money = money;
        sell.item_info = Label("sell");
        sell.amount_display = Label("sell amount");
        sell.current_worth = Label("candy value");
        sell.candies_display = Make<Text>(); sell.money_display = Make<Text>();
        sell.quick_buy_text = Label("quick sell upgrade");
        // Set before Awake and Start, so any script that writes this text later replaces it.
        sell.quick_buy_text.text = "Quick sell: sell all your candies in one press, for $500K";
        sell.quickselltext = Make<Text>();
        sell.quickselltext.text = "Quick sell all";
        // The line is hidden while the text's alpha is 0. The default colour has alpha 1, so it
        // shows until a script fades it.
        Show("quicksell", null, () => sell.quickselltext.color.a > 0 ? sell.quickselltext.text : null);
        sell.prestige_boost = Label("candy juice boost");
        sell.sell_button = NewButton(); sell.quick_sell_button = NewButton(); sell.quickbuy_buy_button = NewButton();
        AddButton("sell", sell.sell_button, null, sell.Sell);
        AddButton("sellamount", null, null, sell.Amount);
        AddButton("buyquick", sell.quickbuy_buy_button, null, sell.Buy_quick);
        AddButton("quicksell", sell.quick_sell_button, null, sell.quickSell);

        ps.money = money; ps.manager = gens;
        ps.Cj_amount_display = Label("candy juice");
        ps.Cj_toCollect = Label("prestige");
        ps.up = Upgrade(boostValue, null, "boost", "tick_value_multiplier");
        AddButton("prestige", null, null, ps.CollectPrestige);

        menu.money = money; menu.ps = ps;
        menu.display_current_money = Label("upgrade menu");
        AddButton("menu candies", null, null, menu.Candies);
        AddButton("menu money", null, null, menu.Money);
        AddButton("menu cj", null, null, menu.CJ);

        // Looked up as takes[chall_type - 1]; for example, type 3 calls Take_reward_candies.
        string[] takes = { "Take_reward", "Take_reward_clicks", "Take_reward_candies", "Take_reward_all" };
        for (int i = 0; i < challenges.Length; i++)
        {
            Challanges chall = challenges[i];
            (chall.chall_type, chall.goal, chall.reward) = challengeValues[i];
            chall.goal_name = "Challenge " + chall.chall_type;
            chall.money = money;
            // Type 1 watches only the first generator; the other types watch all eight.
            chall.investment = chall.chall_type == 1 ? new[] { gens[0] } : gens;
            chall.display_info = Make<Text>(); chall.display_progress = Make<Text>(); chall.display_reward = Make<Text>();
            Show($"reward {chall.chall_type}", challengesPanel, () => $"{chall.display_info.text} | {chall.display_progress.text} | {chall.display_reward.text}");
            chall.goal_progress = Make<Scrollbar>();
            chall.Chall_icon = Make<Image>();
            chall.reward_button = NewButton();
            AddButton($"reward {chall.chall_type}", chall.reward_button, challengesPanel, Method(chall, takes[chall.chall_type - 1]));
        }
        challs.items = challenges;
        // Three click upgrades, then four for each generator, then the boost: 3 + 8 × 4 + 1 = 36
        // items.
        challs.up_items = money.upgrades.Concat(gens.SelectMany(g => g.up)).Append(ps.up).ToArray();
        challs.global_progress = Label("challenges", challengesPanel);
        // open runs before the panel is set active.
        AddButton("challenges", null, null, () => { challs.open(); challengesPanel.SetActive(true); });

        end.chall_holder = challs; end.EndPanel = endPanel;
        // "continue" works only while the end panel is shown.
        AddButton("continue", null, endPanel, () => { end.con_a(); endPanel.SetActive(false); });

        stats.money = money; stats.inv = gens; stats.challs = challs; stats.ps = ps; stats.code_active = codePanel;
        stats.lifetime_money = Label("lifetime money");
        stats.lifetime_candies = Label("lifetime candies");
        stats.lifetime_clicks = Label("lifetime clicks");
        stats.session_candies = Label("this run");
        stats.Resets = Label("resets");
        stats.magenta_bg = backgrounds[1];
        stats.normal_production = new Sprite("normal");
        stats.magenta_production = new Sprite("magenta");
        stats.pink_production = new Sprite("pink");

        ma.money = money;
        ma.bgmusic = Make<AudioSource>();
        ma.muted = new Sprite("muted"); ma.unmuted = new Sprite("unmuted");
        ma.button = NewButton();
        // Set before Show reads it, so the music button line has a sprite name from the first
        // Changes on.
        ma.button.image.sprite = ma.unmuted;
        Show("music button", null, () => ma.button.image.sprite.name);
        AddButton("mute", ma.button, null, ma.Mute_Play);
        // Null until a script calls Application.OpenURL, so no line appears before then.
        Show("opened link", null, () => Application.openedURL);
    }

    // Unity's order: Awake on every script when the scene loads, then Start on every script, then the frames.
    public void Awake() => Send("Awake");

    public void Start()
    {
        Send("Start");
        // Built after Start, so updates are gathered once from the finished script list.
        updates = Messages("Update");
        // A player's first press comes some frames after the start: Money's first frame leaves candies per click at 0.
        Frame();
        Frame();
    }

    /// <summary>
    /// Each frame runs in a fixed order: set deltaTime, every Update, the coroutines, the key
    /// reset, then the quit check.
    /// </summary>
    public void Frame()
    {
        Time.deltaTime = FrameStep;
        foreach (Action update in updates) update();
        foreach (MonoBehaviour script in scripts) script.RunCoroutines();
        // Cleared after the Updates, so a key that Command adds, such as Escape, is down for
        // exactly one frame.
        Input.keysDown.Clear();
        // A quit requested in any Update or coroutine sends OnApplicationQuit once; ended stops a
        // second send.
        if (Application.quitRequested && !ended)
        {
            Send("OnApplicationQuit");
            ended = true;
        }
    }

    // One typed line: a press, a text in the support code field, a wait or a key; then one frame, and what changed.
    public string Command(string line)
    {
        // Splitting drops extra spaces and key rejoins the words with single spaces, so "buy   1"
        // matches "buy 1".
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string key = string.Join(" ", words);
        string said = "";
        // A click count must parse as a positive int. "click 0" falls through to the button
        // lookup, finds no "click 0" key and is rejected, while "click" alone presses once.
        int times = 1;
        // A blank line runs no frame.
        if (words.Length == 0) return "";
        // help runs no frame and prints no changes.
        if (key == "help") return Help;
        // The text after the word code keeps its inner spacing and case; "code" alone sets an
        // empty text.
        if (words[0] == "code") money.code_entry.text = line.Trim().Substring(4).Trim();
        else if (key == "escape") Input.keysDown.Add(KeyCode.Escape);
        else if (words[0] == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) && seconds >= 0)
        {
            // The Frame at the end of Command adds one more frame, so the total is the rounded
            // count. For example, "wait 2" runs 19 frames here plus 1, making 20 frames or 2 s,
            // and "wait 0" still runs one frame.
            for (int i = 1; i < Math.Round(seconds / FrameStep) && !ended; i++) Frame();
        }
        else if (words[0] == "click" && words.Length == 2 && int.TryParse(words[1], out times) && times > 0) said = Press("click", times);
        else if (buttons.ContainsKey(key)) said = Press(key, 1);
        else return $"unknown command '{key}', nothing done; type help for the commands";
        // Every accepted command, whether or not it pressed anything, ends with one frame.
        Frame();
        // Empty parts are dropped, so a command that changed nothing returns "".
        return string.Join("\n", new[] { said, Changes(), ended ? "The game has quit." : "" }.Where(part => part != ""));
    }

    // As in Unity, a button that is not interactable or sits in a hidden panel does nothing.
    string Press(string key, int times)
    {
        (Button button, GameObject panel, Action press) = buttons[key];
        // The panel check comes first, so a hidden panel's message wins over a disabled button's.
        if (panel != null && !panel.activeSelf) return $"{key}: its panel is not shown, nothing done";
        if (button != null && !button.interactable) return $"{key}: the button is not interactable, nothing done";
        // Repeated presses run back to back, with no frame between them.
        for (int i = 0; i < times; i++) press();
        return "";
    }

    // What the screen shows that changed since the last call: texts, sprites and panels.
    public string Changes()
    {
        // The first call prints every readable value, since shown starts empty.
        List<string> lines = new List<string>();
        foreach ((string label, GameObject panel, Func<string> read) in screen)
        {
            // Newlines are flattened so each label stays on one output line.
            string value = panel == null || panel.activeSelf ? read()?.Replace('\n', ' ') : null;
            shown.TryGetValue(label, out string before);
            if (value != null && value != before) lines.Add(label + ": " + value);
            // Stored even when null, so hiding a label resets what it last showed.
            shown[label] = value;
        }
        return string.Join("\n", lines);
    }

    void Send(string message)
    {
        // Messages is rebuilt on each call, so it sees every script made so far.
        foreach (Action call in Messages(message)) call();
    }

    /// <summary>
    /// Finds a public or non-public instance method with exactly this name on each script's type,
    /// and binds it as a parameterless Action, in scripts order.
    /// </summary>
    Action[] Messages(string message) => scripts
        .Select(s => (s, m: s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
        .Where(p => p.m != null)
        .Select(p => (Action)Delegate.CreateDelegate(typeof(Action), p.s, p.m)).ToArray();

    /// <summary>
    /// Binds a method by name; used where a command's method is chosen by a string.
    /// </summary>
    static Action Method(object target, string name) => (Action)Delegate.CreateDelegate(typeof(Action), target, name);

    /// <summary>
    /// Each component gets its own GameObject, named after its type.
    /// </summary>
    static T Make<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Registered scripts get messages and coroutine steps; components made with Make alone get
    /// neither.
    /// </summary>
    T Script<T>() where T : MonoBehaviour, new()
    {
        T script = Make<T>();
        scripts.Add(script);
        return script;
    }

    /// <summary>
    /// The Image goes on first, so button.image finds it.
    /// </summary>
    static Button NewButton()
    {
        GameObject go = new GameObject("Button");
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// A null button skips the interactable check; a null panel skips the panel check.
    /// </summary>
    void AddButton(string key, Button button, GameObject panel, Action press) => buttons[key] = (button, panel, press);

    void Show(string label, GameObject panel, Func<string> read) => screen.Add((label, panel, read));

    /// <summary>
    /// The returned Text is live: whatever scripts write to it shows under the label.
    /// </summary>
    Text Label(string label, GameObject panel = null)
    {
        Text text = Make<Text>();
        Show(label, panel, () => text.text);
        return text;
    }

    /// <summary>
    /// The panel's own visibility line is registered with no panel, so it prints even while the
    /// panel is hidden.
    /// </summary>
    GameObject Panel(string label, bool active)
    {
        GameObject panel = new GameObject(label);
        panel.SetActive(active);
        Show(label, null, () => panel.activeSelf ? "shown" : "hidden");
        return panel;
    }

    /// <summary>
    /// Every upgrade is a registered script and so gets the messages too. With gen null it acts on
    /// all generators; with a generator it acts on that one only.
    /// </summary>
    Upgrades Upgrade((string name, string about, int type, double cost, double multiplier, int max) v, InvManager gen, string key, string buy)
    {
        Upgrades up = Script<Upgrades>();
        (up.item_name, up.item_description, up.type, up.base_cost, up.cost_multiplier, up.max_count) = v;
        up.money = money; up.ps = ps; up.inv = gen == null ? gens : new[] { gen };
        up.item_name_t = Make<Text>(); up.item_des_t = Make<Text>(); up.Cost_display = Make<Text>();
        up.buy_button = NewButton();
        up.Panel = new GameObject("Upgrade panel");
        up.Panel.AddComponent<Image>();
        Show(key, null, () => $"{up.item_name_t.text} - {up.item_des_t.text} - {up.Cost_display.text}");
        AddButton(key, up.buy_button, null, Method(up, buy));
        return up;
    }
}
