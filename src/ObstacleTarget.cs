// Which actors an Obstacles marker bends the path of: One means the player only.
public enum ObstacleTarget
{
    One
}
