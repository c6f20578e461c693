/// <summary>
/// Pane kinds; each member's underlying int follows declared order, from Main as 0.
/// </summary>
public enum PaneType
{
	Main,
	ChooseChapter,
	GameMode,
	Map,
	MapRewards,
	CarDetails,
	Garage,
	Shop,
	Options,
	Achievements,
	Results,
}
