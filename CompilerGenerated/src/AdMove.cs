/*
 * Drags its parent horizontally with the mouse while pressed, then snaps it by 640-unit steps.
 * OnPress records the parent's start position and press point, which Update uses to follow the
 * drag and later choose a snap target.
 */
using System;
using UnityEngine;

[Serializable]
public class AdMove : MonoBehaviour
{
    public string adItemId = string.Empty;
    public bool pressFlag;
    public Vector2 posDown;
    public Vector2 posUp;
    public float offsetX;
    public float offsetY;
    public GameObject[] GO;
    public Vector3 adPosition;

    public virtual void Update()
    {
        if (!pressFlag)
        {
            posUp = (Vector2) Input.mousePosition;
            offsetX = posUp.x - posDown.x;
            offsetY = posUp.y - posDown.y;

            // Snapping applies only while vertical offset stays strictly between -20 and 20;
            // otherwise the parent stays put.
            if (!((offsetY <= -20f) || (offsetY >= 20f)))
            {
                // Beyond half a step picks a neighbour: offsetX 400 gives adPosition.x + 640,
                // while 200 returns to adPosition.x.
                if (offsetX > 320f)
                {
                    base.transform.parent.localPosition = new Vector3(adPosition.x + 640f, 0f, 0f);
                }
                else if (offsetX < -320f)
                {
                    base.transform.parent.localPosition = new Vector3(adPosition.x - 640f, 0f, 0f);
                }
                else
                {
                    base.transform.parent.localPosition = new Vector3(adPosition.x, 0f, 0f);
                }
            }
        }
        else
        {
            offsetX = Input.mousePosition.x - posDown.x;
            // Only x follows the drag; y and z are forced to 0.
            base.transform.parent.localPosition = new Vector3(adPosition.x + offsetX, 0f, 0f);
        }
    }

    public virtual void OnPress(bool selected)
    {
        pressFlag = selected;
        if (selected)
        {
            adPosition = base.transform.parent.localPosition;
            posDown = (Vector2) Input.mousePosition;
        }
    }
}
