using UnityEngine;

/// <summary>
/// 打印界面的"调整模型"视角：单指拖动绕模型旋转视角，双指捏合改变视距 distance
/// （只在没有选缩放/旋转工具时，即 InitApp.modelAdjustFlag == 0 时响应）
/// </summary>
public class AdjustModel : MonoBehaviour
{
    public float distance = 5;              //视距
    private const float minDistance = 1, maxDistance = 20;
    private const float rotateSpeed = 0.3f; //每像素转过的角度
    private float yaw, pitch, appliedDistance;
    private Vector3 pivot;                  //绕启用时视线前方 distance 处的点旋转

    void OnEnable()
    {
        Vector3 angles = transform.eulerAngles;
        yaw = angles.y;
        pitch = angles.x > 180 ? angles.x - 360 : angles.x;
        pivot = transform.position + transform.forward * distance;
        appliedDistance = distance;
    }

    void LateUpdate()
    {
        Touch[] touches = Input.touches;
        bool moved = false;
        if (InitApp.modelAdjustFlag == 0 && touches.Length == 1 && touches[0].phase == TouchPhase.Moved)
        {
            //单指：左右拖动绕竖直轴转，上下拖动改俯仰
            yaw += touches[0].deltaPosition.x * rotateSpeed;
            pitch = Mathf.Clamp(pitch - touches[0].deltaPosition.y * rotateSpeed, -85, 85);
            moved = true;
        }
        else if (InitApp.modelAdjustFlag == 0 && touches.Length >= 2 && (touches[0].phase == TouchPhase.Moved || touches[1].phase == TouchPhase.Moved))
        {
            //双指：两指间距变大则拉近，变小则拉远（按比例）
            float now = Vector2.Distance(touches[0].position, touches[1].position);
            float before = Vector2.Distance(touches[0].position - touches[0].deltaPosition, touches[1].position - touches[1].deltaPosition);
            if (now > 0 && before > 0)
                distance = Mathf.Clamp(distance * before / now, minDistance, maxDistance);
            moved = true;
        }
        //外部改了 distance（如整体复位设回 5）也要刷新视角
        if (moved || distance != appliedDistance)
        {
            Quaternion rotation = Quaternion.Euler(pitch, yaw, 0);
            transform.rotation = rotation;
            transform.position = pivot - rotation * Vector3.forward * distance;
            appliedDistance = distance;
        }
    }
}
