/*
 * Checks that the loader opens the team stored under lastTeamCode, or BRA when none is stored, and
 * that the code stays stored.
 */
using UnityEngine;
using Xunit;

public class LoadTeamTests
{
    [Fact]
    public void OpensTheStoredTeamOrBRA()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        Player.Frame();
        Assert.Equal("BRA", GameObject.Find("GUICodePays").guiText.text);
        Assert.Equal("BRA", PlayerPrefs.GetString("lastTeamCode"));

        PlayerPrefs.SetString("lastTeamCode", "FRA");
        Player.Start();
        Player.Frame();
        Assert.Equal("FRA", GameObject.Find("GUICodePays").guiText.text);
        Assert.Equal("FRA", PlayerPrefs.GetString("lastTeamCode"));
    }
}
