/*
 * Drives the host line by line, checking the printed screen lines and the saved PlayerPrefs
 * values. Start wipes PlayerPrefs, seeds the coins and three unlock flags, and loads a scene; Play
 * sends one input line. Host, PlayerPrefs, Input and the clock are static, so each test begins
 * with Start and runs alone. A tap that loads a scene returns two lines: the frame it was made in
 * and the new scene's first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (PlayerPrefs, Input, the clock, the scene asked for).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, each played through the example's host from a new menu or level scene.</summary>
public class GameTests
{
    // Taps at the middle of each button as the example lays them out.
    internal const string PickupJump = "tap 120 250", PickupDesert = "tap 310 250", Jump4x4 = "tap 500 250", Desert4x4 = "tap 690 250", Menu = "tap 50 450";

    internal static string[] Start(int scene, int money, int pickupDesert = 0, int truckJump = 0, int truckDesert = 0)
    {
        // DeleteAll replaces the values without reading PlayerPrefs.txt, so neither a saved file
        // nor an earlier test leaks in.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.SetInt("PickupDesertGame", pickupDesert);
        PlayerPrefs.SetInt("TruckJumpGame", truckJump);
        PlayerPrefs.SetInt("TruckDesertGame", truckDesert);
        return Lines(Host.Load(scene));
    }

    /// <summary>
    /// Dropping the final newline gives one element for a single frame, which Single() needs, and
    /// two elements after a load.
    /// </summary>
    internal static string[] Lines(string screen) => screen.TrimEnd('\n').Split('\n');

    static string[] Play(string line) => Lines(Host.Step(line));

    [Fact]
    public void MenuOpensWithStoredCoinsAndLocksOfLevelsNotBought()
    {
        // With pickupDesert 1 that level's lock is gone, and the hidden loading and price texts
        // are not listed.
        Assert.Equal("scene 0 screen 800x480 full: Title \"Driving Game\", PickupJump, PickupDesert, 4x4Jump, 4x4Desert, "
            + "Lock4x4Jump, Lock4x4Desert, Money \"120\"", Start(0, 120, pickupDesert: 1).Single());
    }

    [Fact]
    public void FreeLevelShowsLoadingHidesMenuAndLoadsSceneOne()
    {
        Start(0, 0);
        var screens = Play(PickupJump);
        // The tap frame shows the buttons and title gone and the loading text shown.
        Assert.Equal("scene 0: Loading \"Loading...\", Money \"0\"", screens[0]);
        Assert.StartsWith("scene 1:", screens[1]);
    }

    /// <summary>
    /// Coins left are the purchase remainders: 2500 − 2000 = 500, 8000 − 8000 = 0, and 15100 −
    /// 15000 = 100.
    /// </summary>
    [Theory]
    [InlineData(PickupDesert, 2500, 0, 0, "PickupDesertGame", 500, 2)]
    [InlineData(Jump4x4, 8000, 1, 0, "TruckJumpGame", 0, 3)]
    [InlineData(Desert4x4, 15100, 1, 1, "TruckDesertGame", 100, 4)]
    public void BuyingALevelSpendsItsPriceSavesTheUnlockAndLoadsIt(string tap, int money, int pickupDesert, int truckJump, string key, int left, int scene)
    {
        Start(0, money, pickupDesert, truckJump);
        var screens = Play(tap);
        Assert.EndsWith($"Money \"{left}\"", screens[0]);
        Assert.StartsWith($"scene {scene}:", screens[1]);
        Assert.Equal(left, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void RefusedPurchaseShowsThePriceForThreeSecondsAndSpendsNothing()
    {
        Start(0, 1999);
        Assert.Contains("YouMustHaveCoin, YouMustHave \"2000\", Money \"1999\"", Play(PickupDesert).Single());
        // After 2.9 seconds the hint still shows; after 3.0 seconds in total it is gone.
        Assert.Contains("YouMustHave \"2000\"", Play("wait 2.9").Single());
        Assert.DoesNotContain("YouMustHave", Play("wait 0.1").Single());
        Assert.Equal(1999, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("PickupDesertGame"));
    }

    [Fact]
    public void BoughtLevelLoadsAtNoCharge()
    {
        Start(0, 100, pickupDesert: 1, truckJump: 1);
        Assert.StartsWith("scene 3:", Play(Jump4x4)[1]);
        Assert.Equal(100, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void CoinAddsTenSavedAndShownAndIsGone()
    {
        Assert.Equal("scene 1: Money \"5\", Coin, Coin, Coin, Coin, Coin, Menu \"Menu\"", Start(1, 5).Single());
        // One coin gives 5 + 10 = 15, and one Coin fewer is listed.
        Assert.Equal("scene 1: Money \"15\", Coin, Coin, Coin, Coin, Menu \"Menu\"", Play("coin").Single());
        Assert.Equal(15, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void MenuButtonReturnsToTheMenuWithTheNewBalanceAndLocks()
    {
        Start(1, 40, pickupDesert: 1);
        Play("coin");
        var screens = Play(Menu);
        // The second line is the menu's first frame, showing 40 + 10 = 50.
        Assert.Equal("scene 0 screen 800x480 full: Title \"Driving Game\", PickupJump, PickupDesert, 4x4Jump, 4x4Desert, "
            + "Lock4x4Jump, Lock4x4Desert, Money \"50\"", screens[1]);
    }
}

/// <summary>The rules that the jobs rest on, where they take a path that no job's test takes.</summary>
public class RuleTests
{
    [Fact]
    public void FingerHeldStillOnAButtonDoesNothing()
    {
        GameTests.Start(0, 0);
        Input.touches = new[] { new Touch { position = new Vector2(120, 250), phase = TouchPhase.Stationary } };
        // Frame is called directly, because Step would replace the touches just set.
        Assert.StartsWith("scene 0: Title", GameTests.Lines(Host.Frame()).Single());
    }

    /// <summary>
    /// Each row has 20000 coins, enough for any price, yet is refused because an earlier level is
    /// unbought.
    /// </summary>
    [Theory]
    [InlineData(GameTests.Jump4x4, 0, 0, "8000")]
    [InlineData(GameTests.Desert4x4, 1, 0, "15000")]
    [InlineData(GameTests.Desert4x4, 0, 1, "15000")]
    public void PaidLevelIsRefusedUntilTheLevelsBeforeItAreBoughtEvenWithEnoughCoins(string tap, int pickupDesert, int truckJump, string price)
    {
        GameTests.Start(0, 20000, pickupDesert, truckJump);
        Assert.Contains($"YouMustHave \"{price}\", Money \"20000\"", Host.Step(tap));
        Assert.Equal(20000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(truckJump, PlayerPrefs.GetInt("TruckJumpGame"));
        Assert.Equal(0, PlayerPrefs.GetInt("TruckDesertGame"));
    }

    [Fact]
    public void DestroyedCoinAddsNothingMore()
    {
        GameTests.Start(1, 0);
        // The reference is kept before the coin is destroyed.
        var coin = Host.Scene.First(o => o.GetComponent<MoneyScript>() != null);
        Host.Step("coin");
        // SendMessage on a destroyed object returns at once, so the money stays 10.
        coin.SendMessage("OnTriggerEnter", new Collider());
        Assert.Equal(10, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void ButtonHiddenWhileASceneLoadsCannotBeTapped()
    {
        GameTests.Start(0, 2500);
        // Two touches arrive in one frame. The first loads scene 1, and the second, though
        // affordable at 2500, buys nothing.
        Assert.StartsWith("scene 1:", GameTests.Lines(Host.Step("tap 120 250 310 250"))[1]);
        Assert.Equal(2500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("PickupDesertGame"));
    }
}
