// Art style of a room; src only stores and restores it as an int and names no member.
public enum MapStyle
{
}
