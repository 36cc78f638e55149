// Room data of TMapMaker, the empty skeleton beside MapMaker; nothing reads its contents.
public class TDataRoom
{
}
