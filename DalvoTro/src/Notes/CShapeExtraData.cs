/*
 * Holds extra geometry values for a shape: a callout point, a start point, an open offset, arc
 * angles and radius, and vertex offsets. The constructor sets every field to zero except the two
 * vertex offsets, and IsDataTheSame compares all ten fields.
 */
namespace DalvoTro.Notes
{
    public class CShapeExtraData
    {
        public float m_fCallOutX;
        public float m_fCallOutY;

        public float m_fStartX;
        public float m_fStartY;

        public float m_fOpenOffset;

        // 角度可計算
        public float m_fStartAngle;
        public float m_fSweepAngle;
        // 半径可計算
        public int m_nRadius;

        public float m_fVertexXOffset;
        public float m_fVertexYOffset;

        public CShapeExtraData()
        {
            this.m_fCallOutX = 0;
            this.m_fCallOutY = 0;

            this.m_fStartX = 0;
            this.m_fStartY = 0;

            this.m_fOpenOffset = 0;

            this.m_fStartAngle = 0;
            this.m_fSweepAngle = 0;
            this.m_nRadius = 0;

            // The vertex offsets are the only fields whose default is not zero; both start at 0.5.
            this.m_fVertexXOffset = 0.5f;
            this.m_fVertexYOffset = 0.5f;
        }

        /// <summary>
        /// Compares with exact ==, so float values that differ only by rounding count as different.
        /// A null argument throws NullReferenceException.
        /// </summary>
        public bool IsDataTheSame(CShapeExtraData data)
        {
            return m_fCallOutX == data.m_fCallOutX && m_fCallOutY == data.m_fCallOutY && m_fStartX == data.m_fStartX && m_fStartY == data.m_fStartY
                && m_fOpenOffset == data.m_fOpenOffset && m_fStartAngle == data.m_fStartAngle && m_fSweepAngle == data.m_fSweepAngle
                && m_nRadius == data.m_nRadius && m_fVertexXOffset == data.m_fVertexXOffset && m_fVertexYOffset == data.m_fVertexYOffset;
        }
    }
}
