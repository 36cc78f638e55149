// Size of the home grid in cells; GridManager builds a 40 by 40 grid by default.
public static class HomeConstData
{
    public const int GRID_MAP_WIDTH = 40;
    public const int GRID_MAP_HEIGHT = 40;
}
