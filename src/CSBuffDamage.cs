// A damage buff; the damage itself is dealt by Lua, so here it is its effect and its time.
public class CSBuffDamage : CSBuffBase
{
    public CSBuffDamage(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }
}
