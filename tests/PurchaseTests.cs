/*
 * Checks the store side of the menu: prices saved at start-up, purchases that the store stub
 * answers as unpaid, and restore. The tests set prices and owned products on
 * AndroidInAppPurchaseManager.instance before the menu starts, since the menu reads them from the
 * store during its first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The store connects and lists prices; purchases answer unpaid; restore unlocks only what is owned.
public class PurchaseTests : Play
{
    [Fact]
    public void PricesAreSavedPerCharacterAndAnUnpaidPurchaseUnlocksNothing()
    {
        AndroidInAppPurchaseManager.instance.SetPrice("unlockable.character.4", "1.49");
        host.Start("MainMenu").Frames(1);
        Assert.True(IAPManager.isInited);
        // Each price is saved under the character's number; a character with no price reads as an
        // empty string.
        Assert.Equal("1.49", PlayerPrefs.GetString("Character4Price"));
        Assert.Equal("", PlayerPrefs.GetString("Character1Price"));

        host.Click("OptionsButton");
        host.Click("RemoveAdsButton");
        Assert.Equal("Product Purchase Failed: 6 unpaid", AndroidMessage.Shown.Single());
        Assert.Equal(0, Pref("AdsRemoved"));
        // After a failed purchase the remove-ads button stays clickable.
        Assert.True(Get<UnityEngine.UI.Button>("RemoveAdsButton").interactable);
        NoErrors();
    }

    [Fact]
    public void RestoreUnlocksOnlyWhatTheStoreSaysIsOwned()
    {
        // Only product 5 is marked paid, so restore unlocks and selects character 5 and leaves
        // character 1 and ads untouched.
        AndroidInAppPurchaseManager.instance.MarkPaid("unlockable.character.5");
        host.Start("MainMenu").Frames(1);
        host.Click("OptionsButton");
        host.Click("RestorePurchasesButton");

        Assert.Equal(1, Pref("Unlockedhead_5"));
        Assert.Equal(5, Pref("SelectedCharacter"));
        Assert.Equal(0, Pref("Unlockedhead_1"));
        Assert.Equal(0, Pref("AdsRemoved"));
        NoErrors();
    }

    [Fact]
    public void APaidRemoveAdsGreysTheButtonOut()
    {
        AndroidInAppPurchaseManager.instance.MarkPaid("remove.ads");
        host.Start("MainMenu").Frames(1);
        host.Click("OptionsButton");
        host.Click("RemoveAdsButton");

        // A paid remove-ads saves AdsRemoved and disables the button, so a second click is not
        // taken.
        Assert.Equal(1, Pref("AdsRemoved"));
        Assert.False(Get<UnityEngine.UI.Button>("RemoveAdsButton").interactable);
        Assert.False(host.Click("RemoveAdsButton"));
        NoErrors();
    }
}
