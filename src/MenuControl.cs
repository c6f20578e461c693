// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuControl : MonoBehaviour, IEscapeBackable
{
    public static MenuControl instance;
    public static bool inputEnabled;
    public static bool isTrial;
    public GameModePane gameModePane;
    public MapData ChosenMap { get; }
    public void PaneShown(Pane pane) { throw new System.NotImplementedException(); }
    public void PaneWillHide(Pane pane) { throw new System.NotImplementedException(); }
    public void PaneHidden(Pane pane) { throw new System.NotImplementedException(); }
    public void GoBack() { throw new System.NotImplementedException(); }
    public void ShowPane(PaneType type, bool addToHistory) { throw new System.NotImplementedException(); }
    public void RefreshCurrentPane() { throw new System.NotImplementedException(); }
    public void ShowSinglePlayer() { throw new System.NotImplementedException(); }
    public void ShowShop() { throw new System.NotImplementedException(); }
    public void ShowOptions() { throw new System.NotImplementedException(); }
    public void ShowPromo(bool fromStart) { throw new System.NotImplementedException(); }
    public void ShowGalleryWindow() { throw new System.NotImplementedException(); }
    public void ShowRewardsForCurrentGameMode() { throw new System.NotImplementedException(); }
    public void ChapterPicked(ChapterData chapter) { throw new System.NotImplementedException(); }
    public void GameModePicked(GameModeData gameMode) { throw new System.NotImplementedException(); }
    public void MapPicked(MapData map) { throw new System.NotImplementedException(); }
    public void CarPicked(CarData car, bool force) { throw new System.NotImplementedException(); }
    public void ChooseNextCar() { throw new System.NotImplementedException(); }
    public void ChoosePreviousCar() { throw new System.NotImplementedException(); }
    public void ChooseNextOwnedCar() { throw new System.NotImplementedException(); }
    public void ChoosePreviousOwnedCar() { throw new System.NotImplementedException(); }
    public void LeftResults() { throw new System.NotImplementedException(); }
    public void EscapeButtonAction() { throw new System.NotImplementedException(); }
}
