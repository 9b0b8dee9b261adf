using System;
using UnityEngine;

/// <summary>
/// Swaps the switch sprite only at the scrollbar's ends, 1 for on and 0 for off. Values in between
/// keep the last sprite.
/// </summary>
[Serializable]
public class PositionSwitch : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        bool flag = ((UIScrollBar)this.GO[0].GetComponent(typeof(UIScrollBar))).value == 1f;
        if (flag)
        {
            ((UISprite)this.GO[1].GetComponent(typeof(UISprite))).spriteName = "Slide_Switches";
        }
        else
        {
            bool flag2 = ((UIScrollBar)this.GO[0].GetComponent(typeof(UIScrollBar))).value == 0f;
            if (flag2)
            {
                ((UISprite)this.GO[1].GetComponent(typeof(UISprite))).spriteName = "Slide_Switches_g";
            }
        }
    }

    public void OnClick()
    {
    }

    [SerializeField]
    public GameObject[] GO;
}
