// Immunity: while it lasts Actor.addBuff refuses new Vertigo and Silent buffs.
public class CSBuffImmune : CSBuffBase
{
    public CSBuffImmune(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }
}
