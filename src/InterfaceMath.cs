using UnityEngine;

public class InterfaceMath
{
    /// <summary>
    /// Centre-to-centre spacing that leaves margin between the edges. Widths 100 and 60 with margin
    /// 10 give 50+30+10 = 90. sizeDelta equals the size only when the anchors coincide.
    /// </summary>
    public static float GetIdealDistanceX(RectTransform A, RectTransform B, float margin)
    {
        float distance; //the final distance of both A and B
        distance = A.sizeDelta.x / 2 + B.sizeDelta.x / 2 + margin;
        return distance;
    }

    public static float GetIdealDistanceY(RectTransform A, RectTransform B, float margin)
    {
        float distance; //the final distance of both A and B
        distance = A.sizeDelta.y / 2 + B.sizeDelta.y / 2 + margin;
        return distance;
    }
    /// <summary>
    /// Half the size in each axis.
    /// </summary>
    public static Vector2 GetEdgeDistance(RectTransform rect)
    {
        return rect.sizeDelta / 2;
    }
}
