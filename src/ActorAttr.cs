// Attributes of a PvP actor (PVXActor.m_attr). speed is in units per second and atk_speed
// divides attack times, so both start at 1 as Actor's attribute table does.
public class ActorAttr
{
    public float hp;
    public float upper_hp;
    public float mp;
    public float upper_mp;
    public float energy;
    public float speed = 1;
    public float atk_speed = 1;
}
