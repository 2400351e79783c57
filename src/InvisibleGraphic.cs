/*
 * UI Graphic whose mesh is cleared after building, so it draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvisibleGraphic : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // 目には見えんよ！
        base.OnPopulateMesh(vh);
        vh.Clear();
    }
}
