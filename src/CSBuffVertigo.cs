// Stun: the actor cannot move, attack or chase (Actor.isVertigoBuff). It drops what it is doing
// at once: playing skills are interrupted and it goes back to Idle.
public class CSBuffVertigo : CSBuffBase
{
    public CSBuffVertigo(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }

    public override void doStart(string path, string point)
    {
        base.doStart(path, point);
        m_actor.cleanSkill();
        m_actor.transSelfAction(ActionType.Idle);
    }
}
