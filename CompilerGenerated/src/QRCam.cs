/*
 * Shows the first webcam on this object's UITexture and scans its frames for a QR code on a
 * background thread. OnEnable clears earlier state and starts Launch, which waits for the first
 * camera frame, records its size, sets camReady and starts DecodeQR. After that, Update copies the
 * newest pixels into c on every frame, and DecodeQR keeps decoding c until it succeeds and writes
 * the text to output. Update then hands output to InitApp.Serial_number and switches scenes. c and
 * output are the only hand-off between the threads, and clearing qrThread ends the decode loop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.google.zxing.qrcode;
using com.google.zxing;
using com.google.zxing.common;
using System.Threading;

public class QRCam : MonoBehaviour
{
    public GameObject[] GO;
    WebCamTexture camTexture;
    Thread qrThread;
    Texture2D tex;
    public Texture2D rotImage;
    Color32[] c;
    Color32[] f;
    sbyte[] d;
    int W;
    int H;
    int WxH;
    int x;
    int y;
    int z;
    public bool camReady = false;
    GameObject myCameraTexture;
    QRCodeReader QR;
    string output;
    string output2;

    WebCamDevice[] devices;
    string deviceName;

    void Start()
    {
        //获取当前所有的摄像头  
        devices = WebCamTexture.devices;
        // Throws if no camera is present, since index 0 is read without a check.
        deviceName = devices[0].name;
		Debug.Log ("---------devices[0]----------" + devices[0]);
        for (int i = 0; i < devices.Length; i++)
        {
			Debug.Log ("---------devices[0]----------" + devices[i].name);
			Debug.Log ("---------devices[0]----------" + devices[i].name);
			Debug.Log ("---------devices[0]----------" + devices[i].name);
        }
    }

    /// <summary>
    /// Each enable resets the reader, last frame and ready flag so a fresh capture and decode thread
    /// start.
    /// </summary>
    void OnEnable()
    {
        QR = null;
        rotImage = null;
        camReady = false;
        c = null;
        tex = null;

        myCameraTexture = gameObject;

        StartCoroutine(Launch());
        print("QR==ANDROID");
        myCameraTexture.transform.localRotation = Quaternion.AngleAxis(0, new Vector3(0, 1, 0));
        // Only this second assignment lasts, so the object ends rotated -90 degrees about Z.
        myCameraTexture.transform.localRotation = Quaternion.AngleAxis(-90, new Vector3(0, 0, 1));

    }

    void OnGUI()
    {
    }

    void Update()
    {
        if (output != null)
        {
            InitApp.Serial_number = output;

            // Cleared at once so the scene switch below runs only once for each decoded code.
            output = null;

            AndroidBack.nextScene(GO[0]); //没有连接WiFi是打开
            AndroidBack.nextScene(InitApp.static_GameOb[0]); //打开主场景
        }

        if (camReady)
        {
            // Pixels are read here on the main thread, and the snapshot is left in c for the
            // decode thread to pick up.
            c = camTexture.GetPixels32();
            (myCameraTexture.GetComponent(typeof(UITexture)) as UITexture).mainTexture = camTexture;
        }
    }

    void LateUpdate()
    {
    }

    void OnDisable()
    {
        if (camTexture != null)
        {
            if (qrThread != null)
                qrThread = null; // DecodeQR ends once it is no longer the scan thread (.NET has no Thread.Abort)
            camTexture.Stop();

            StopCoroutine(Launch());
        }
    }

    void OnDestroy()
    {
        if (qrThread != null)
            qrThread = null;
        if (camTexture != null)
            camTexture.Stop();
        StopCoroutine(Launch());
    }

    public IEnumerator Launch()
    {
        camTexture = new WebCamTexture(480, 320);
		camTexture.Play ();

        while (true)
        {
            // Waits for the first delivered frame, so the size read next is the one the camera
            // uses, which may differ from the 480 by 320 requested.
            if (camTexture.didUpdateThisFrame && !camReady)
                {

                tex = new Texture2D(camTexture.width, camTexture.height, TextureFormat.RGB24, false);

                W = camTexture.width;
                H = camTexture.height;
                WxH = W * H;

                camReady = true;

                // The thread is a background thread, so it does not keep the process alive. W, H
                // and WxH are set before Start, so the thread sees them.
                qrThread = new Thread(DecodeQR) { IsBackground = true };
                qrThread.Start();

                break;
            }
            yield return null;
        }
    }

    public void correctIOSWebcamTexture(Texture2D tex)
    {

        int Width = camTexture.width;
        int Height = camTexture.height;


        Destroy(rotImage);
        rotImage = new Texture2D(Height, Width, TextureFormat.RGB24, false);

        for (int i = 0; i < Width; i++)
        {
            for (int j = 0; j < Height; j++)
            {
                // Example with 480 by 320: source pixel (0, 319) lands at (0, 479) and (479, 0)
                // lands at (319, 0), so the output is Height wide and Width tall.
                rotImage.SetPixel(j, Width - 1 - i, tex.GetPixel(i, Height - 1 - j));
            }
        }
        rotImage.Apply();
    }

    /// <summary>
    /// Loops until one decode succeeds or the scan is stopped; every failed attempt is swallowed and
    /// retried on the next frame.
    /// </summary>
    public void DecodeQR()
    {
        while (qrThread == Thread.CurrentThread)
        {
            // Spins without waiting until Update has delivered the first snapshot.
            if (c == null)
                continue;

            try
            {
                d = new sbyte[WxH];

                //color32转sbyte[W * H]
                z = 0;
                // Rows run from last to first because Unity's row 0 is the bottom one, so d starts
                // with the top row. The cast to sbyte keeps only the low 8 bits of the sum, which
                // equal the blue channel.
                for (y = H - 1; y >= 0; y--)
                {
                    for (x = 0; x < W; x++)
                    {
                        d[z] = (sbyte)((c[y * W + x].r << 16) + (c[y * W + x].g << 8) + c[y * W + x].b);
                        z++;
                    }
                }

                if (QR == null)
                    QR = new QRCodeReader();
                // decode throws when no code is found. The catch below drops that error, and the
                // loop tries again on a newer snapshot.
                output = QR.decode(d, W, H).Text;

                print(output);

                return;
            }
            catch (Exception)
            {
            }
        }
    }
}
