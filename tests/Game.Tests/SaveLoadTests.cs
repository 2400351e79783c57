/*
 * Writes player data through the three save kinds on one folder, then reboots and checks what each
 * brings back. The boot loads the auto save, which holds the later play time, while the manual
 * save keeps the earlier one until ManualLoad; deleting both still leaves the account id.
 */
using System.Collections.Generic;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void WhatIsSavedComesBackOnANewBootAndARemovedSaveDoesNot()
    {
        string saves = Boot.NewSaveFolder();
        Boot.Start(saves);
        PlayerDataController pd = Boot.Player;
        pd.userId = 7;
        pd.loginHash = "abc";
        pd.SetMagCount(2, 4);
        pd.SetTotalDeath(3);
        pd.SetConfigData(1, false);
        pd.SetConfigData(5, 0.8f);
        pd.SetTutorialDataById(2);
        pd.tutorialSts = false;
        pd.playTime = 700;
        pd.BatterySet(150f);
        pd.GetItem(1);
        pd.GetItem(4);
        pd.SetItemPosIdxList(4, 2);
        pd.SetMagCount(1, 5);
        // Order matters: the manual save captures play time 700 before it is changed to 800 for
        // the auto save.
        SaveLoadController.GetInstance().NoDeleteDataSave();
        SaveLoadController.GetInstance().ManualSave();
        pd.playTime = 800;
        SaveLoadController.GetInstance().AutoSave();

        Boot.Start(saves);
        pd = Boot.Player;
        Assert.Equal(7, pd.userId);
        Assert.Equal("abc", pd.loginHash);
        Assert.Equal(4, pd.GetMagCount(2));
        Assert.Equal(3, pd.GetTotalDeath());
        Assert.Equal(false, pd.GetConfigData(1));
        Assert.Equal(0.8f, pd.GetConfigData(5));
        // Config 2 was never set and reads back true.
        Assert.Equal(true, pd.GetConfigData(2));
        Assert.Equal(2, pd.GetTutorialDataById(2));
        Assert.False(pd.tutorialSts);
        Assert.Equal(800, pd.playTime);
        Assert.Equal(150f, pd.BatteryGet());
        Assert.Equal(new List<int> { 1, 4 }, pd.GetHasItemData());
        Assert.Equal(2, pd.GetItemPosIdxList(4));
        Assert.Equal(5, pd.GetMagCount(1));
        Assert.Equal(700, SaveLoadController.GetInstance().GetManualSaveTime());

        SaveLoadController.GetInstance().ManualLoad();
        Assert.Equal(700, pd.playTime);

        SaveLoadController.GetInstance().RemoveAutoData();
        SaveLoadController.GetInstance().RemoveManualData();
        Boot.Start(saves);
        pd = Boot.Player;
        Assert.True(pd.tutorialSts);
        Assert.Equal(0, pd.playTime);
        Assert.False(SaveLoadController.GetInstance().CheckManualData());
        // After both saves are removed, tutorial and play time return to their start values while
        // userId 7 remains, so it comes from the no-delete save.
        Assert.Equal(7, pd.userId);
    }
}
