/// <summary>
/// Tells the two currencies apart: SoftCurrency is zero, HardCurrency one.
/// </summary>
public enum CurrencyType
{
    SoftCurrency,
    HardCurrency,
}
