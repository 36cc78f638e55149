using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid lines of the ground
/// </summary>
public class LineController : MonoBehaviour 
{
    public Vector3[] m_VectorList;

    LineRenderer m_LineRender = null;
    int m_PointCount = 0;
    public int m_Width = 40;   //implicit num are array size 
    public int m_Height = 40;
    Vector3 m_OldPosition = Vector3.zero;
	// Use this for initialization
	void Start () 
    {
        // Both sizes must be even so the zigzag polyline ends at the corner that the connector
        // point expects.
        if( m_Width % 2 > 0 || m_Height % 2 > 0 )
        {
            Debug.LogError("width or height must be even number!");
            return;
        }

        m_LineRender = GetComponent<LineRenderer>();
        if( null == m_LineRender )
        {
            Debug.LogError("current game object has not LineRenderer!");
            return;
        }
        // For 40 by 40 this gives 82 vertical points, 82 horizontal points and 1 connector, 165 in
        // all.
        int nLine = (m_Width + 1) * 2;  //from 0 or 1, it's have 1 row more , char "|" has 2 lines
        int nPoint = (m_Height + 1) * 2;
        //2 parallel to a line segment need to two structures each
        //Connected with the need to add a line
        m_PointCount = nLine + nPoint + 1;
        // Layout: column points at 0..2W+1, the connector at 2W+2, and row points from 2W+3 to the
        // end.
        m_VectorList = new Vector3[m_PointCount];

        CreateLines();
        m_OldPosition = transform.position;
	}

    public void CreateLines()
    {
        float fStartX = transform.position.x;
        float fStartY = transform.position.y;
        float fStartZ = transform.position.z;
        //From bottom left corner has been moving to the top left corner at a time. - to the back
        m_VectorList[0].Set(fStartX, fStartY, fStartZ);
        m_VectorList[1].Set(fStartX, fStartY, fStartZ - m_Height);
        m_VectorList[2].Set(fStartX + 1, fStartY, fStartZ);
        m_VectorList[3].Set(fStartX + 1, fStartY, fStartZ - m_Height);

        List<Vector3> upList = new List<Vector3>();
        List<Vector3> downList = new List<Vector3>();   //The lower structure

        int width = 1;  //The width of each line segment
        int height = 1;

        //solid in height, the "|" will add vertical structures.
        //The rectangle is copied to the height by depth
        for (int i = 0; i <= m_Width; ++i)
        {
            Vector3 P1 = new Vector3(fStartX + width*i, fStartY, fStartZ);
            Vector3 P2 = new Vector3(fStartX + width*i, fStartY, fStartZ-m_Height);
            upList.Add(P1);
            downList.Add(P2);
        }

        for (int i = 0; i <= m_Width; ++i)
        {
            // Columns alternate direction so one polyline can draw them all: even columns run from
            // the start edge toward -z, odd columns back again.
            bool bIsRight = (i % 2 > 0) ? true : false;

            if (bIsRight)   //is odd number
            {
                m_VectorList[i * 2] = downList[i];
                m_VectorList[i * 2 + 1] = upList[i];
            }
            else             //is even number
            {
                m_VectorList[i * 2] = upList[i];
                m_VectorList[i * 2 + 1] = downList[i];
            }
        }

        upList.Clear();
        downList.Clear();

        //width solid, "_" will add horizontal structures.
        //Not vertical structures cloning the rectangle of a width.
        for (int i = 0; i <= m_Height; ++i)
        {
            Vector3 P1 = new Vector3(fStartX, fStartY, fStartZ - height * i);
            Vector3 P2 = new Vector3(fStartX + m_Width, fStartY, fStartZ - height * i);
            upList.Add(P1);
            downList.Add(P2);
        }

        int index = (m_Width + 1)* 2 + 1;
        for (int i = 0; i <= m_Height; ++i)
        {
            bool bIsRight = (i % 2 > 0) ? true : false;   //by odd number right!

            if (bIsRight)   //is odd number
            {
                m_VectorList[index + i * 2] = downList[i];
                m_VectorList[index + i * 2 + 1] = upList[i];
            }
            else            //is even number
            {
                m_VectorList[index + i * 2] = upList[i];
                m_VectorList[index + i * 2 + 1] = downList[i];
            }
        }
        // With an even width the last column ends at the far corner. This bottom-left point routes
        // the jump to the first row along the grid's border lines.
        m_VectorList[index - 1] =  new Vector3(fStartX, fStartY, fStartZ - m_Height); ;

        m_LineRender.SetVertexCount(m_PointCount);
        //Draw graphical structures of end points bar
        m_LineRender.SetPositions(m_VectorList);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.5f);
    }

	// Update is called once per frame
	void LateUpdate () 
    {
        // The points are built from the world position, so the grid is rebuilt only after the
        // object moves at least 0.1 units.
        if ( (transform.position - m_OldPosition).magnitude < 0.1f )
        {
            return;
        }
        CreateLines();
        m_OldPosition = transform.position;
	}
}
