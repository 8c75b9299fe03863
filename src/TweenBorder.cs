/*
 * Holds a border size and a penetration count, each behind a plain get/set property.
 */
using UnityEngine;

public class TweenBorder
{
    private Vector3 m_boardSize;
    public Vector3 borderSize
    {
        get { return m_boardSize; }
        set { m_boardSize = value; }
    }

    private int m_penetration;
    public int penetration
    {
        get { return m_penetration; }
        set { m_penetration = value; }
    }
}
