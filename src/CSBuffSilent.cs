// Silence: the actor cannot use skills (Actor.isSilentBuff); moving is still allowed.
public class CSBuffSilent : CSBuffBase
{
    public CSBuffSilent(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }
}
