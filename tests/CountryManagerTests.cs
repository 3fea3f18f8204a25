using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CountryManagerTests : GameTest
{
    [Fact]
    public void FormattedTextsPutTheNumberInPlaceOfXX()
    {
        Singleton<CountryManager>.Instance.InitCountryManager();

        Assert.Equal("5 free stars", CountryManager.GetFormatedTextValue("freeStar", 5));
        Assert.Equal("Watch an ad and get 2 times the stars!", CountryManager.GetFormatedTextValue("bonusDesc", 2));

        var text = new GameObject("text").AddComponent<Text>();
        CountryManager.SetFormatedTextValue("star", 30, text);
        Assert.Equal("30 stars", text.text);

        CountryManager.SetFormatedTextValue("star", 30, null);
    }
}
