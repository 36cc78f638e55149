using LuaInterface;
using LuaFramework;

// A shield. It takes up to the buff's "buff_value" (from Lua TableData.getBuffById; 0 when
// missing) in damage; addDamage books a hit and getOverDamage gives the part of that hit the
// shield could not hold. A used-up shield ends on its next update.
public class CSBuffAbsorb : CSBuffBase
{
    private float m_fMax;
    private float m_fAbsorbed;
    private float m_fOver;

    public CSBuffAbsorb(Actor actor, int iBuffId, string path, string point) : base(actor, iBuffId, path, point)
    {
    }

    public override void doStart(string path, string point)
    {
        base.doStart(path, point);
        object[] ret = Util.CallMethod("TableData", "getBuffById", 1, iBuffId);
        LuaTable table = ret != null && ret.Length > 0 ? ret[0] as LuaTable : null;
        if (table != null)
        {
            float.TryParse(table.GetStringField("buff_value"), out m_fMax);
        }
    }

    // For example a 100 shield that has held 80 takes 20 of a 50 hit and lets 30 over.
    public void addDamage(int damage)
    {
        float left = m_fMax - m_fAbsorbed;
        m_fOver = damage > left ? damage - left : 0;
        m_fAbsorbed += damage - m_fOver;
        if (m_fAbsorbed >= m_fMax)
        {
            m_fTime = 0;
        }
    }

    public float getOverDamage()
    {
        return m_fOver;
    }
}
