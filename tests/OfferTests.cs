/*
 * Tests the end-panel offers, one fixture per offer: each constructor hands the base a different
 * seed. The free gift pays coins and then starts a wait timer kept in PlayerPrefs. A watched ad
 * earns coins once. A trial character lasts three lives before the previous one is restored, and
 * the buy offer shows a locked character with its price.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The end-panel offers. Each seed below is one whose first death draws that offer.
public class FreeGiftTests : Play
{
    public FreeGiftTests() : base(3) { }

    [Fact]
    public void AReadyGiftGivesTwentyToAHundredAndTwentyCoinsThenCountsDownAgain()
    {
        PlayLevel("level1", ("CoinCount", 150));
        DieByEnemy();
        Assert.True(host.Click("FreeGiftButton"));
        // The gift amount is read from the pop-up text; it falls between 20 and 120 inclusive and
        // is added both to the saved count and to Main's count.
        int gift = int.Parse(Text("FreeGiftTextOne"));
        Assert.InRange(gift, 20, 120);
        Assert.Equal(150 + gift, Pref("CoinCount"));
        Assert.Equal(150 + gift, Get<Main>("Main").CoinCount);
        Assert.Equal(1f, Get<CanvasGroup>("FreeGiftPopUp").alpha);

        Assert.True(host.Click("FreeGiftReturnButton"));
        Assert.Equal(0f, Get<CanvasGroup>("FreeGiftPopUp").alpha);
        Assert.False(host.Click("FreeGiftButton"));
        // After collecting, the wait is 0 to 4 hours and the timer shows it as H:MM:SS.
        Assert.InRange(Pref("HoursWaitTimeFreeGift"), 0, 4);
        Assert.Matches(@"^[0-4]:[0-5]\d:[0-5]\d$", Text("TimeText"));
        NoErrors();
    }

    [Fact]
    public void AGiftNotYetDueShowsTheTimeLeft()
    {
        System.DateTime now = System.DateTime.Now;
        // The last gift is stamped now with a one-hour wait, so the timer shows just under an
        // hour, or exactly 1:00:00 if no second has passed.
        PlayLevel("level1", ("CoinCount", 150), ("YearTimeLastFreeGift", now.Year), ("MonthTimeLastFreeGift", now.Month),
            ("DayTimeLastFreeGift", now.Day), ("HoursTimeLastFreeGift", now.Hour), ("MinutesTimeLastFreeGift", now.Minute),
            ("SecondsTimeLastFreeGift", now.Second), ("HoursWaitTimeFreeGift", 1));
        DieByEnemy();
        Assert.Matches(@"^(0:59:5\d|1:00:00)$", Text("TimeText"));
        Assert.Equal("Free Gift in: ", Text("FreeGiftText"));
        Assert.False(host.Click("FreeGiftButton"));
        NoErrors();
    }
}

public class EarnCoinsTests : Play
{
    public EarnCoinsTests() : base(1) { }

    [Fact]
    public void AWatchedAdEarnsFiftyCoinsAndHidesTheOffer()
    {
        PlayLevel("level1", ("CoinCount", 10));
        DieByEnemy();
        Assert.True(host.Click("EarnCoinsButton"));
        Assert.Equal(60, Pref("CoinCount"));
        // After the ad reward the offer image is switched off and its button no longer takes a
        // click.
        Assert.False(Get<Image>("EarnCoins").enabled);
        Assert.False(host.Click("EarnCoinsButton"));

        // Removing ads from the panel meets the same unpaid store reply and leaves AdsRemoved at
        // 0.
        Assert.True(host.Click("RemoveAdsPanelButton"));
        Assert.Equal("Product Purchase Failed: 6 unpaid", AndroidMessage.Shown.Single());
        Assert.Equal(0, Pref("AdsRemoved"));
        NoErrors();
    }
}

public class TrialTests : Play
{
    public TrialTests() : base(2) { }

    void DieAndReplay()
    {
        host.Click("PlayPanel");
        DieByEnemy();
        host.Click("ReplayButton");
    }

    [Fact]
    public void ATrialCharacterLastsThreeLivesThenTheOldOneComesBack()
    {
        PlayLevel("level1", ("Unlockedhead_4", 1), ("SelectedCharacter", 4));
        DieByEnemy();
        // The trial character's number is its sprite name.
        int trial = int.Parse(Get<Image>("trialCharacterOne").sprite.name);
        Assert.True(host.Click("trialButtonOne"));
        Assert.Equal("LevelSelect", host.Scene);
        Assert.Equal(trial, Pref("SelectedCharacter"));
        // The current character is saved as PreviousCharacter so that it can be restored when the
        // trial ends.
        Assert.Equal(4, Pref("PreviousCharacter"));
        Assert.Equal(1, Pref("UsingTrial"));

        host.Load("level1");
        // Each replay during the trial costs a life: 3 goes to 2 here, and then to 1, and the
        // third death leaves 0 and shows the TrialBuy panel.
        DieAndReplay();
        Assert.Equal(2, Pref("TrialLivesRemaining"));
        Assert.Equal(trial, Pref("SelectedCharacter"));
        DieAndReplay();
        host.Click("PlayPanel");
        DieByEnemy();
        Assert.Equal(0, Pref("TrialLivesRemaining"));
        Assert.Equal(1f, Get<CanvasGroup>("TrialBuy").alpha);
        // The panel text is a fixed sentence followed by the description at the trial character's
        // index.
        Assert.Equal("You are using a free trial of this character.\n" + Get<LoadTextCharacterDescriptions>("Canvas").CharacaterDescriptions[trial], Text("TrialBuyText"));

        // Replaying once the lives are spent ends the trial: the previous character comes back and
        // the lives are refilled to 3.
        host.Click("ReplayButton");
        Assert.Equal(0, Pref("UsingTrial"));
        Assert.Equal(4, Pref("SelectedCharacter"));
        Assert.Equal(3, Pref("TrialLivesRemaining"));
        NoErrors();
    }
}

public class BuyCharacterTests : Play
{
    public BuyCharacterTests() : base(5) { }

    [Fact]
    public void TheBuyOfferShowsALockedCharacterAndItsPriceAndTheStoreAnswersUnpaid()
    {
        AndroidInAppPurchaseManager.instance.SetPrice("unlockable.character.1", "0.99");
        // Prices are set for characters 1 to 6 so that whichever locked character is drawn has a
        // price to show.
        for (int i = 2; i <= 6; i++) AndroidInAppPurchaseManager.instance.SetPrice("unlockable.character." + i, "0.99");
        PlayLevel("level1");
        DieByEnemy();
        string character = Get<Image>("BuyCharacterImage").sprite.name;
        // Character 0 is never offered for sale.
        Assert.NotEqual("0", character);
        Assert.Equal("0.99", Text("PriceText"));

        Assert.True(host.Click("BuyCharacterButton"));
        Assert.Equal("Product Purchase Failed: 6 unpaid", AndroidMessage.Shown.Single());
        Assert.Equal(0, Pref("Unlockedhead_" + character));
        Assert.Equal("level1", host.Scene);
        NoErrors();
    }
}
