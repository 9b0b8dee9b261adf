using UnityEngine;

/// <summary>
/// 贴图缩放：按像素中心对齐做双线性采样，原地改变贴图大小（CutImg 把截图缩到 512 以内）
/// </summary>
public class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        int w = tex.width, h = tex.height;
        Color[] src = tex.GetPixels();
        Color[] dst = new Color[Mathf.Max(newWidth, 0) * Mathf.Max(newHeight, 0)];
        if (w > 0 && h > 0)
        {
            for (int y = 0; y < newHeight; y++)
            {
                // 目标像素中心映射回原图坐标，边缘夹紧；缩小一半时正好是相邻两像素的平均
                float fy = Mathf.Clamp((y + 0.5f) * h / newHeight - 0.5f, 0, h - 1);
                int y0 = (int)fy, y1 = Mathf.Min(y0 + 1, h - 1);
                for (int x = 0; x < newWidth; x++)
                {
                    float fx = Mathf.Clamp((x + 0.5f) * w / newWidth - 0.5f, 0, w - 1);
                    int x0 = (int)fx, x1 = Mathf.Min(x0 + 1, w - 1);
                    Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
                    Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
                    dst[y * newWidth + x] = Color.Lerp(bottom, top, fy - y0);
                }
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(dst);
        tex.Apply();
    }
}
