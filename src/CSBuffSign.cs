// A mark: while it lasts Actor.DealDamage passes the actor's m_uniqueId to Lua.
public class CSBuffSign : CSBuffBase
{
    public CSBuffSign(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }
}
