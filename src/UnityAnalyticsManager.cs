/*
 * Sends gameplay, store and economy events to Firebase Analytics through static one-line wrappers,
 * so callers never build Parameter arrays themselves. Each call goes straight to
 * FirebaseAnalytics.LogEvent, with no state kept between calls and no order of calls required.
 * Events without data pass an empty Parameter array, and the others pass int values as integer
 * parameters and text as string parameters. Event names are string literals, so renaming a method
 * leaves the logged event name unchanged.
 */
using Firebase.Analytics;

/// <summary>
/// Game analytics: each method logs its event, named after the method, with the amounts it is
/// given as event parameters.
/// </summary>
public static class UnityAnalyticsManager
{
    /// <summary>
    /// What an upgrade bought, for upgrades logged by kind rather than by number.
    /// </summary>
    public enum ItemSpent
    {
        /// <summary>
        /// Upgrade_made(ItemSpent) logs the member's name as text, so Item_Machine is logged as
        /// item "Item_Machine", and renaming this member changes the value stored in the data.
        /// </summary>
        Item_Machine
    }

    public static void Achievement_screen_opened()
    {
        // The empty array logs the event with no custom parameters.
        FirebaseAnalytics.LogEvent("Achievement_screen_opened", new Parameter[0]);
    }

    public static void Boost_store_opened()
    {
        FirebaseAnalytics.LogEvent("Boost_store_opened", new Parameter[0]);
    }

    public static void Buffet_ticket_collected()
    {
        FirebaseAnalytics.LogEvent("Buffet_ticket_collected", new Parameter[0]);
    }

    public static void Buffet_ticket_used()
    {
        FirebaseAnalytics.LogEvent("Buffet_ticket_used", new Parameter[0]);
    }

    public static void Daily_challenge_screen_opened()
    {
        FirebaseAnalytics.LogEvent("Daily_challenge_screen_opened", new Parameter[0]);
    }

    public static void Daily_signin_bonus_claimed()
    {
        FirebaseAnalytics.LogEvent("Daily_signin_bonus_claimed", new Parameter[0]);
    }

    public static void IAP_store_clicked_on_map_UI()
    {
        FirebaseAnalytics.LogEvent("IAP_store_clicked_on_map_UI", new Parameter[0]);
    }

    public static void IAP_store_free_gift_claimed()
    {
        FirebaseAnalytics.LogEvent("IAP_store_free_gift_claimed", new Parameter[0]);
    }

    public static void IAP_store_opened()
    {
        FirebaseAnalytics.LogEvent("IAP_store_opened", new Parameter[0]);
    }

    /// <summary>
    /// At 37 characters this is the longest event name in this class; Firebase accepts event names
    /// of at most 40 characters, made of letters, digits and underscores and starting with a
    /// letter, so new names must stay within that.
    /// </summary>
    public static void IAP_store_opened_customization_screen()
    {
        FirebaseAnalytics.LogEvent("IAP_store_opened_customization_screen", new Parameter[0]);
    }

    public static void IAP_store_opened_during_gameplay()
    {
        FirebaseAnalytics.LogEvent("IAP_store_opened_during_gameplay", new Parameter[0]);
    }

    public static void IAP_store_opened_upgrade_screen()
    {
        FirebaseAnalytics.LogEvent("IAP_store_opened_upgrade_screen", new Parameter[0]);
    }

    public static void IAP_store_rotational_sale_clicked()
    {
        FirebaseAnalytics.LogEvent("IAP_store_rotational_sale_clicked", new Parameter[0]);
    }

    public static void Jackpot_wheel_displayed()
    {
        FirebaseAnalytics.LogEvent("Jackpot_wheel_displayed", new Parameter[0]);
    }

    public static void Settings_clicked_on_map_UI()
    {
        FirebaseAnalytics.LogEvent("Settings_clicked_on_map_UI", new Parameter[0]);
    }

    public static void Watch_ads_jackpot_wheel()
    {
        FirebaseAnalytics.LogEvent("Watch_ads_jackpot_wheel", new Parameter[0]);
    }

    public static void Watch_ads_level_complete()
    {
        FirebaseAnalytics.LogEvent("Watch_ads_level_complete", new Parameter[0]);
    }

    /// <summary>
    /// Event names are case-sensitive, so the lowercase spelling must be kept for this event's data
    /// to stay in one series.
    /// </summary>
    public static void boost_lvscreen_teflon_clicked()
    {
        FirebaseAnalytics.LogEvent("boost_lvscreen_teflon_clicked", new Parameter[0]);
    }

    /// <summary>
    /// The tutorial events carry the step in the event name rather than in a parameter, so each
    /// step is logged as a separate event, and tutorial_start has no number.
    /// </summary>
    public static void tutorial_start()
    {
        FirebaseAnalytics.LogEvent("tutorial_start", new Parameter[0]);
    }

    public static void tutorial_01()
    {
        FirebaseAnalytics.LogEvent("tutorial_01", new Parameter[0]);
    }

    public static void tutorial_02()
    {
        FirebaseAnalytics.LogEvent("tutorial_02", new Parameter[0]);
    }

    public static void tutorial_03()
    {
        FirebaseAnalytics.LogEvent("tutorial_03", new Parameter[0]);
    }

    public static void tutorial_05()
    {
        FirebaseAnalytics.LogEvent("tutorial_05", new Parameter[0]);
    }

    public static void tutorial_06()
    {
        FirebaseAnalytics.LogEvent("tutorial_06", new Parameter[0]);
    }

    public static void tutorial_11()
    {
        FirebaseAnalytics.LogEvent("tutorial_11", new Parameter[0]);
    }

    public static void tutorial_22()
    {
        FirebaseAnalytics.LogEvent("tutorial_22", new Parameter[0]);
    }

    /// <summary>
    /// The int amount goes through Firebase's long overload of Parameter, so it is logged as an
    /// integer; no method here checks the sign, so zero or negative amounts are logged as given.
    /// </summary>
    public static void Coin_earning(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_earning", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Coin_earning_jackpot_wheel(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_earning_jackpot_wheel", new Parameter[] { new Parameter("amount", amount) });
    }

    /// <summary>
    /// This is a separate event from Coin_earning, so a caller that wants both recorded must call
    /// both.
    /// </summary>
    public static void Coin_earning_new(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_earning_new", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Coin_spending(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_spending", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Coin_spending_customization(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_spending_customization", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Coin_spending_new(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_spending_new", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Coin_spending_upgrade(int amount)
    {
        FirebaseAnalytics.LogEvent("Coin_spending_upgrade", new Parameter[] { new Parameter("amount", amount) });
    }

    /// <summary>
    /// Note the capital L; Endless_level_played below uses a lowercase l, and the two names are
    /// different events.
    /// </summary>
    public static void Endless_Level_Coin_Collected(int amount)
    {
        FirebaseAnalytics.LogEvent("Endless_Level_Coin_Collected", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_earning(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_earning", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_earning_achievement(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_earning_achievement", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_earning_jackpot_wheel(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_earning_jackpot_wheel", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_earning_new(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_earning_new", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_spending(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_spending", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_spending_customization(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_spending_customization", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_spending_new(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_spending_new", new Parameter[] { new Parameter("amount", amount) });
    }

    public static void Whisk_spending_restore_heart(int amount)
    {
        FirebaseAnalytics.LogEvent("Whisk_spending_restore_heart", new Parameter[] { new Parameter("amount", amount) });
    }

    /// <summary>
    /// Logs three integer parameters under one event; for example, Coin_earning_play_level(120, 5,
    /// 2) logs amount 120, level 5 and tier 2.
    /// </summary>
    public static void Coin_earning_play_level(int amount, int level, int tier)
    {
        FirebaseAnalytics.LogEvent("Coin_earning_play_level", new Parameter[] { new Parameter("amount", amount), new Parameter("level", level), new Parameter("tier", tier) });
    }

    public static void Whisk_earning_play_level(int amount, int level, int tier)
    {
        FirebaseAnalytics.LogEvent("Whisk_earning_play_level", new Parameter[] { new Parameter("amount", amount), new Parameter("level", level), new Parameter("tier", tier) });
    }

    /// <summary>
    /// A null desc is logged as an empty string, so the desc parameter is present on every event of
    /// this kind.
    /// </summary>
    public static void Coin_purchase_new(int amount, string desc)
    {
        FirebaseAnalytics.LogEvent("Coin_purchase_new", new Parameter[] { new Parameter("amount", amount), new Parameter("desc", desc ?? string.Empty) });
    }

    public static void Whisk_purchase_new(int amount, string desc)
    {
        FirebaseAnalytics.LogEvent("Whisk_purchase_new", new Parameter[] { new Parameter("amount", amount), new Parameter("desc", desc ?? string.Empty) });
    }

    public static void Decoration_made(int id)
    {
        FirebaseAnalytics.LogEvent("Decoration_made", new Parameter[] { new Parameter("id", id) });
    }

    /// <summary>
    /// The first argument is logged under the key "restaurant", not under its argument name.
    /// </summary>
    public static void Endless_level_played(int indexRestaurant, int level)
    {
        FirebaseAnalytics.LogEvent("Endless_level_played", new Parameter[] { new Parameter("restaurant", indexRestaurant), new Parameter("level", level) });
    }

    /// <summary>
    /// Both overloads log the same event name, one with an int "id" parameter and the other with a
    /// text "item" parameter, so each logged event holds one key or the other.
    /// </summary>
    public static void Upgrade_made(int id)
    {
        FirebaseAnalytics.LogEvent("Upgrade_made", new Parameter[] { new Parameter("id", id) });
    }

    public static void Upgrade_made(ItemSpent item)
    {
        FirebaseAnalytics.LogEvent("Upgrade_made", new Parameter[] { new Parameter("item", item.ToString()) });
    }
}
