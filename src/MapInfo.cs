namespace BaseData
{
    // A map's row of the data table: the scene border (from the spawn point) and the area NPCs move in.
    public class MapInfo
    {
        public float m_fSceneBorderX;
        public float m_fSceneBorderY;
        public float m_fNpcMinX;
        public float m_fNpcMaxX;
        public float m_fNpcMinY;
        public float m_fNpcMaxY;
    }
}
