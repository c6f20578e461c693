/*
 * Builds one reward group display per map of a game mode inside a vertical scroll list, giving
 * each element its own height. The close action returns through the menu controller.
 */
using UnityEngine;

public class MapRewardsPane : Pane
{
    public VerticalScrollList scrollList;

    MapRewardGroupDisplay[] groupDisplays;

    public override void Init()
    {
        base.Init();

        scrollList.Init();
    }

    #region Display

    public void Load(GameModeData modeData)
    {
        ClearDisplays();

        // Sized by MapCount but filled from the maps array, so both must agree or the loop runs
        // past the array.
        groupDisplays = new MapRewardGroupDisplay[modeData.MapCount];

        MapData[] maps = modeData.maps;
        for (int i = 0; i < groupDisplays.Length; i++)
        {
            groupDisplays[i] = MapRewardGroupDisplay.Create(maps[i]);

            scrollList.AddElement(groupDisplays[i].transform, groupDisplays[i].GetHeight());
        }

        // Runs once, after every group has been added, rather than once per element.
        scrollList.RefreshEnd();
    }

    public override void Refresh()
    {
        foreach (var display in groupDisplays)
        {
            display.Refresh();
        }
    }

    void ClearDisplays()
    {
        scrollList.Clear();
    }

    #endregion


    #region Show Hide

    protected override void WillShow()
    {
        base.WillShow();
    }

    #endregion

    #region Actions

    void CloseAction()
    {
        MenuControl.instance.GoBack();
    }

    #endregion
}
