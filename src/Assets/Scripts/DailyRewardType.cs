/// <summary>
/// Names eleven reward kinds, implicitly valued 0 through 10 in declaration order.
/// </summary>
public enum DailyRewardType
{
    Dragon,
    Coin,
    Jade,
    Wind,
    Fire,
    Thunder,
    Paper,
    OpenRush,
    Hammer,
    Feather,
    Fame
}
