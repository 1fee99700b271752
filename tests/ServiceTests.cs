/*
 * Checks purchases and the cloud save that mirrors them. A purchase answered as not paid changes
 * nothing, while a granted purchase hides the banner and writes a save that is marked done one
 * second later. After FreshPrefs, the LoadGame message brings the purchase back only once the wait
 * has passed.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	static bool Banner => Get<adsService>("_ads").bannerShown;

	[Fact]
	public void BuyingAnswersUnpaid()
	{
		Launch();
		Assert.True(Banner);
		GameObject.Find("_var").SendMessage("BuyNonConsumable", "productId1");
		Run("wait 1");
		Assert.Contains("purchase productId1: not paid", output.ToString());
		Assert.True(Banner);
		Assert.False(UserData.IsPurchasedRemoveAd());
	}

	[Fact]
	public void PurchaseIsSavedToTheCloudAndLoadedBack()
	{
		Launch();
		Get<purchaseResult>("_var").IapResult("productId1");
		Assert.False(Banner);
		Assert.True(UserData.IsPurchasedRemoveAd());
		Assert.NotNull(googlePlayService.savedGame);
		Assert.False(UserData.IsSavedData());
		Run("wait 1");
		Assert.True(UserData.IsSavedData());

		FreshPrefs();
		Launch();
		Assert.False(UserData.IsPurchasedRemoveAd());
		// LoadGame finishes later: the purchase is still absent right after the message and
		// present only after the wait.
		GameObject.Find("_googlePlayService").SendMessage("LoadGame");
		Assert.False(UserData.IsPurchasedRemoveAd());
		Run("wait 1");
		Assert.True(UserData.IsPurchasedRemoveAd());
		Assert.False(Banner);
	}

	[Fact]
	public void NothingSavedLoadsEmpty()
	{
		Launch();
		GameObject.Find("_googlePlayService").SendMessage("LoadGame");
		Run("wait 1");
		Assert.False(UserData.IsPurchasedRemoveAd());
		Assert.True(Banner);
	}
}
