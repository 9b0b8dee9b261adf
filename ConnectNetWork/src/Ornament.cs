using UnityEngine;

/// <summary>
/// 泥塑装饰物（pPipe1..8 预设）贴合陶坯：装饰物网格按初始陶坯做成，
/// 这里按当前弧度比例缩放各高度处的半径，按高度比例拉伸竖直方向。
/// pPipe1、2 的轴心在中间（移到陶坯中心），pPipe3..8 的轴心在底部（移到陶坯底部），竖直缩放都以轴心为准
/// </summary>
public class Ornament
{
    public static void pPipe1(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe2(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe3(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe4(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe5(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe6(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe7(GameObject go, float curve, float height) { Fit(go, curve, height); }
    public static void pPipe8(GameObject go, float curve, float height) { Fit(go, curve, height); }

    static void Fit(GameObject go, float curve, float height)
    {
        MeshFilter filter = go.GetComponent<MeshFilter>();
        if (filter == null)
        {
            return;
        }
        Mesh mesh = filter.mesh;
        Vector3[] v = mesh.vertices;
        if (v.Length == 0)
        {
            return;
        }
        float minY = v[0].y, maxY = v[0].y;
        foreach (Vector3 p in v)
        {
            minY = Mathf.Min(minY, p.y);
            maxY = Mathf.Max(maxY, p.y);
        }
        for (int i = 0; i < v.Length; i++)
        {
            //t：顶点在装饰物高度上的比例；半径按当前陶坯与初始陶坯在该处的半径之比缩放
            float t = maxY > minY ? (v[i].y - minY) / (maxY - minY) : 0.5f;
            float k = PotteryInit.Radius(t, curve) / PotteryInit.Radius(t, 1);
            v[i] = new Vector3(v[i].x * k, v[i].y * height, v[i].z * k);
        }
        mesh.vertices = v;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
}
