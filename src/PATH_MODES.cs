// Path numbers passed as pathFixed.AddNode/RemoveNode's int pathNo.
public static class PATH_MODES
{
    public const int MAIN_PATH = 0;
}
