/// <summary>
/// Kinds of the pickup manager's prefabs: the crystal and the helpers a pickup icon brings.
/// </summary>
public enum PICKUP_TYPE
{
    PIECE_PART_ORB = 0,
    NICO,
    TWICH
}
