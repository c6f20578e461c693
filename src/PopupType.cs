/// <summary>
/// Popup kinds, numbered 0 for ConfirmSpend through 5 for Rater in declared order.
/// </summary>
public enum PopupType
{
	ConfirmSpend,
	Confirm,
	Info,
	Choose,
	NewCar,
	Rater,
}
