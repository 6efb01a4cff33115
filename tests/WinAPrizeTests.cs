/*
 * Checks the prize draw: pressing the button takes 100 coins and shows a pop-up, and closing that
 * pop-up grants the shown prize once, as coins or as a character unlock.
 */
using UnityEngine;
using Xunit;

// Win a prize: 100 coins buy a draw; closing the pop-up grants what it showed, once.
public class WinAPrizeCoinsTests : Play
{
    // Seed 3 offers the prize crate after the first death, and the draw (64) is worth 50 coins.
    public WinAPrizeCoinsTests() : base(3) { }

    [Fact]
    public void ClosingThePopUpAddsTheCoinsWonOnce()
    {
        PlayLevel("level1", ("CoinCount", 150));
        DieByEnemy();

        Assert.True(host.Click("WinAPrizeButton"));
        // 150 start coins minus the 100-coin price leaves 50 before any prize is paid.
        Assert.Equal(50, Pref("CoinCount"));
        Assert.Equal(1f, Get<CanvasGroup>("WinAPrizePopUp").alpha);
        Assert.Equal("50", Text("PrizeText"));
        Assert.Equal("coins", Get<UnityEngine.UI.Image>("PrizeImage").sprite.name);

        Assert.True(host.Click("WinAPrizeCloseButton"));
        // 50 left plus the 50 won gives 100, in both the preference and Main.
        Assert.Equal(100, Pref("CoinCount"));
        Assert.Equal(100, Get<Main>("Main").CoinCount);
        Assert.Equal(0f, Get<CanvasGroup>("WinAPrizePopUp").alpha);
        // Neither a second close click nor a direct hide call pays the prize again, so coins stay
        // at 100.
        Assert.False(host.Click("WinAPrizeCloseButton"));
        Get<WinAPrizePopUp>("AfterGame").ShowHideWinPrize(false);
        Assert.Equal(100, Pref("CoinCount"));
        NoErrors();
    }
}

public class WinAPrizeCharacterTests : Play
{
    // Seed 21 offers the prize crate and draws 13: a locked character.
    public WinAPrizeCharacterTests() : base(21) { }

    [Fact]
    public void ACharacterDrawUnlocksItAndLowersTheOdds()
    {
        PlayLevel("level1", ("CoinCount", 150));
        DieByEnemy();
        host.Click("WinAPrizeButton");
        // A character prize shows no amount; its sprite name is the suffix of the unlock key.
        Assert.Equal("", Text("PrizeText"));
        string won = Get<UnityEngine.UI.Image>("PrizeImage").sprite.name;
        Assert.Equal(0, Pref("Unlockedhead_" + won));

        host.Click("WinAPrizeCloseButton");
        Assert.Equal(1, Pref("Unlockedhead_" + won));
        Assert.Equal(1, Pref("HasWonCharacter"));
        // A character prize adds no coins, so only the 50 left after paying remains.
        Assert.Equal(50, Pref("CoinCount"));
        NoErrors();
    }

    [Fact]
    public void AfterACharacterWasWonTheSameDrawGivesTwentyFiveCoins()
    {
        PlayLevel("level1", ("CoinCount", 150), ("HasWonCharacter", 1));
        DieByEnemy();
        host.Click("WinAPrizeButton");
        Assert.Equal(13, Pref("PrizeWon"));
        Assert.Equal("25", Text("PrizeText"));
        host.Click("WinAPrizeCloseButton");
        // Once HasWonCharacter is set, draw 13 pays 25 coins: 50 plus 25 gives 75.
        Assert.Equal(75, Pref("CoinCount"));
        NoErrors();
    }
}
