/*
 * Says whether any touch or held mouse lies within one world unit of this object, or whether its
 * key is held; callers poll it each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class button : MonoBehaviour
{
    public KeyCode thekeyCode;

    public bool onClick()
    {
        Vector2 this_position = this.transform.position;
        foreach (Vector2 location in Return_curr_locations())
        {
            if ((location - this_position).magnitude < 1)
            {
                return true;
            }
        }
        if (Input.GetKey(thekeyCode))//電腦輸入
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Screen points become world points here, so the distance test in onClick uses scene units.
    /// </summary>
    private IEnumerable<Vector2> Return_curr_locations()
    {
        for (int i = 0; i < Input.touchCount; i++)
            yield return Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
        if (Input.GetMouseButton(0)) yield return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
