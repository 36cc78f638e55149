// Map node of TMapMaker, the empty skeleton beside MapMaker; nothing reads its contents.
public class TMapNode
{
}
