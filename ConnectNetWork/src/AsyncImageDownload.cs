using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// 异步加载图片：先找本地缓存目录 path，没有再下载并存入缓存
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    public static AsyncImageDownload Instance;

    public static string path
    {
        get
        {
            string dir = Application.persistentDataPath + "/ImageCache/";
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    public static void CreateSingleton()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject("AsyncImageDownload");
            DontDestroyOnLoad(go);
            Instance = go.AddComponent<AsyncImageDownload>();
        }
    }

    public void SetAsyncImage(string url, UITexture texture)
    {
        StartCoroutine(LoadImage(url, texture, false));
    }

    //只下载到缓存，不设置图片
    public void SetAsyncImage_NoTex(string url)
    {
        StartCoroutine(LoadImage(url, null, false));
    }

    public static string CacheFile(string url)
    {
        // MD5 of the URL: string.GetHashCode differs from run to run on .NET, so the cache would never be found again.
        return path + System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(url)));
    }

    protected IEnumerator LoadImage(string url, UITexture texture, bool pixelPerfect)
    {
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }
        string file = CacheFile(url);
        bool cached = File.Exists(file);
        WWW www = new WWW(cached ? "file:///" + file : url);
        yield return www;
        if (www.error != null)
        {
            LanralorChan.LanralorLog.LogError("图片加载失败 " + url + " " + www.error);
            yield break;
        }
        if (!cached)
        {
            File.WriteAllBytes(file, www.bytes);
        }
        if (texture != null)
        {
            texture.mainTexture = www.texture;
            if (pixelPerfect)
            {
                texture.MakePixelPerfect();
            }
        }
    }
}
