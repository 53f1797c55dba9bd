/// <summary>
/// Names three crystals numbered 0 to 2, with COUNT equal to 3.
/// </summary>
public enum CRYSTAL
{
    CRYSTAL1 = 0,
    CRYSTAL2,
    CRYSTAL3,
    COUNT
};
