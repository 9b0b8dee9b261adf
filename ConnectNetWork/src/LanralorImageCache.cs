using UnityEngine;

/// <summary>
/// 列表图片缓存：与 AsyncImageDownload 同一缓存，perfectFlag 为 true 时图片按像素大小显示
/// </summary>
public class LanralorImageCache : AsyncImageDownload
{
    public static new LanralorImageCache Instance;
    public static bool perfectFlag = false;

    public static new void CreateSingleton()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject("LanralorImageCache");
            DontDestroyOnLoad(go);
            Instance = go.AddComponent<LanralorImageCache>();
        }
    }

    public new void SetAsyncImage(string url, UITexture texture)
    {
        StartCoroutine(LoadImage(url, texture, perfectFlag));
    }
}
