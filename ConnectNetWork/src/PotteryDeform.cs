using UnityEngine;

/// <summary>
/// 泥塑变形：单指在陶坯上左右拖动改变弧度（向外拉鼓腹，向里推收腰），上下拖动拉高压低；
/// 当前的弧度、高度比例给装饰物（Ornament）照着贴合
/// </summary>
public class PotteryDeform : MonoBehaviour
{
    public static float currentCurveScale = 1;      //当前弧度比例
    public static float currentHeightScale = 1;     //当前高度比例
    public static float potteryHeight = PotteryInit.BaseHeight;   //当前陶坯高度
    private const float speed = 0.005f;             //每像素的变化量

    void Update()
    {
        if (Input.touchCount != 1 || Input.GetTouch(0).phase != TouchPhase.Moved)
        {
            return;
        }
        Touch touch = Input.GetTouch(0);
        Vector2 delta = touch.deltaPosition;
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
        {
            //离开屏幕中线的方向是"向外拉"
            float outward = touch.position.x >= Screen.width / 2f ? delta.x : -delta.x;
            currentCurveScale = Mathf.Clamp(currentCurveScale + outward * speed, -1f, 2f);
        }
        else
        {
            currentHeightScale = Mathf.Clamp(currentHeightScale + delta.y * speed, 0.5f, 2f);
        }
        PotteryInit.Lathe(GetComponent<MeshFilter>().mesh, currentCurveScale, currentHeightScale);
    }
}
