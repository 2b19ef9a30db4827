/*
 * Drives the game through scripted scenes to check in-app purchases. An unpaid purchase must leave
 * the grab count unchanged and keep the main menu popup showing. A paid one must be granted and
 * kept across a restart, and the shop must show catalogue prices, or saved ones when the product
 * list comes back empty. One test captures console output to check that analytics sessions start
 * once and stop and start again around a pause. Every test begins with to_the_menu, so each runs
 * from the main menu.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    /// <summary>
    /// Path prefix of the purchase shop objects; lookups below append an item's child path to it.
    /// </summary>
    private const string SHOP = "IAPShop/";

    /// <summary>
    /// Shared first step: after Play.fresh the loading scene runs for 3 seconds, and the test fails
    /// here unless the main menu has been reached.
    /// </summary>
    private static void to_the_menu()
    {
        Play.fresh();
        Play.load(Scenes.LOADING, 3f);
        Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
    }

    [Fact]
    public void unpaid_purchase_fails_to_the_menu_and_the_shop_shows_the_catalogue_prices()
    {
        to_the_menu();
        // Arcade grab count before the tap, indexed by machine type, so the later assert can show
        // that nothing was granted.
        int grabs = Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE];
        // No mark_paid call comes before this tap, so the purchase is expected to fail and leave
        // the menu popup up.
        Play.tap("StoreKit", "purchaseProduct", "grabs_150");
        Assert.Equal("UNLOCK THE SPACE MACHINE?", Play.text("MainMenu/space_machine_purchase_popup/popup_text"));
        Assert.Equal(grabs, Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE]);

        Play.load(Scenes.ARCADE);
        // Exactly one IAPGeneric must exist after loading the arcade scene.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<IAPGeneric>());
        Assert.Equal("$4.99", Play.text(SHOP + "Grabs150/Buy/Cost/CostText"));
        Assert.Equal("SAVE $0.95", Play.text(SHOP + "Grabs150/Savings/SavingsText"));
        Assert.Equal("$5.99", Play.text(SHOP + "Coins5000/Buy/Cost/CostText"));
        // longer savings texts get smaller characters
        Assert.Equal(0.8f, GameObject.Find(SHOP + "Grabs1000/Savings/SavingsText").GetComponent<TextMesh>().characterSize);
        Assert.Equal(1f, GameObject.Find(SHOP + "Coins2000/Savings/SavingsText").GetComponent<TextMesh>().characterSize);
        Play.no_errors();
    }

    [Fact]
    public void services_start_once_and_analytics_follow_pause_and_quit()
    {
        // Console output goes into a buffer so the Kontagent and Tapjoy lines can be read after
        // the run; the finally block restores the writer and device generation even when an assert
        // fails.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The iPhone4 generation is expected to put the scalability manager into the low device
        // category asserted below.
        iPhone.generation = iPhoneGeneration.iPhone4;
        try
        {
            to_the_menu();
            Play.load(Scenes.MAIN_MENU);
            Play.tap("MainMenu", "load_scene_two");
            // Leaving the menu through load_scene_two must not create a second Kontagent.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Kontagent>());
            Assert.Equal(ScalabilityManager.DeviceCategories.DEVICE_LOW,
                Play.field<ScalabilityManager.DeviceCategories>(UnityEngine.Object.FindObjectOfType<ScalabilityManager>(), "m_current_device_category"));
            Assert.Equal((int)DepthManager.DepthValues.POPUP,
                GameObject.Find("MainMenu/space_machine_purchase_popup/popup_text").GetComponent<Renderer>().sortingOrder);

            Play.load(Scenes.ARCADE);
            Play.tap("CollectionSetManager", "increment_prize", "0", "COMMON", "1");
            Program.run_command("pause");
            Program.run_command("resume");
            Engine.quit();
        }
        finally
        {
            Console.SetOut(console);
            iPhone.generation = iPhoneGeneration.Unknown;
        }
        // Keeps lines starting with Kontagent and takes their second word; start, stop, start,
        // stop matches the first start, the pause, the resume and the quit.
        string[] sessions = Array.FindAll(output.ToString().Split('\n'), l => l.StartsWith("Kontagent"));
        Assert.Equal(new[] { "start", "stop", "start", "stop" }, Array.ConvertAll(sessions, l => l.Split(' ')[1]));
        Assert.Contains("Tapjoy: actionComplete prize_collected", output.ToString());
        Play.no_errors();
    }

    [Fact]
    public void paid_purchase_reaches_the_grant_and_is_saved()
    {
        to_the_menu();
        int grabs = Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE];
        // The pause and resume come before payment, so the grant must still be reached after them.
        Engine.pause(true);
        Engine.pause(false);
        StoreKitBinding.mark_paid("grabs_150");
        Play.tap("StoreKit", "purchaseProduct", "grabs_150");
        Engine.quit();
        // Checking after a restart shows the 150 grabs were saved, not only held in memory.
        Play.restart();
        Assert.Equal(grabs + 150, Player.get_instance().get_total_grabs()[(int)MACHINE_TYPE.ARCADE]);
    }

    [Fact]
    public void failed_product_list_keeps_the_saved_prices()
    {
        to_the_menu();
        Play.load(Scenes.ARCADE);
        Engine.quit();
        Play.restart();
        // After the earlier arcade visit and quit, the store binding is reset so the product list
        // fails; the shop must then show the saved prices while the notification reports the empty
        // list.
        StoreKitBinding.reset();
        Play.load(Scenes.LOADING, 3f);
        Play.load(Scenes.ARCADE);
        Assert.Equal("NO_INFO\nEmpty product list", Play.text("NotificationTimer"));
        Assert.Equal("$19.99", Play.text(SHOP + "Grabs1000/Buy/Cost/CostText"));
        Assert.Equal("SAVE $19.61", Play.text(SHOP + "Grabs1000/Savings/SavingsText"));
        Play.no_errors();
    }
}
