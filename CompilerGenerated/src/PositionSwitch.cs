/*
 * Mirrors the value of a scroll bar in GO[0] as a switch sprite on GO[1], checking every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class PositionSwitch : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        // Only an exact 1 or 0 changes the sprite; values in between keep the last one.
        if (((UIScrollBar)this.GO[0].GetComponent(typeof(UIScrollBar))).value == 1f)
        {
            ((UISprite)this.GO[1].GetComponent(typeof(UISprite))).spriteName = "Slide_Switches";
        }
        else
        {
            if (((UIScrollBar)this.GO[0].GetComponent(typeof(UIScrollBar))).value == 0f)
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
