/*
 * Turns the first touch or held mouse in the screen's lower-left area into a direction (x, y) and
 * a strength z. It moves this handle under the finger and turns its parent to face that way. When
 * there is no such touch, W, A, S and D give the direction with strength 10. Update clears and
 * rebuilds input every frame, so readers see only this frame's value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyjoyStick : MonoBehaviour
{
    private float width;
    private float height;
    public Vector3 input = new Vector3(0, 0, 0);
    bool flag_bool;
    private Transform parent;
    
    // Start is called before the first frame update
    void Start()
    {
        parent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        // The area is in screen pixels: the left half of the width and the lower three fifths of
        // the height, with both coordinates above zero.
        width = Screen.width * (1f / 2f);//左半邊寬
        height = Screen.height * (3f / 5f);//下半邊高

        flag_bool = true;
        Vector2 start = parent.position;
        input.x=0;
        input.y=0;
        input.z=0;

        foreach (Vector2 location in Return_curr_locations())
        {
            if ((location.x < width && location.y < height&& location.x>0 && location.y>0))
            {
                Vector2 location_copy=Camera.main.ScreenToWorldPoint(location);
                //把手指接觸的點，移到背景圖中心，再計算向量
                transform.position = location_copy;
                location_copy -= start;
                // The distance from the parent is capped at 1.16, times 4, raised to 1.5: a
                // distance of 0.5 gives about 2.83, and the cap gives about 10, near the
                // keyboard's 10.
                input.z= Mathf.Pow(Mathf.Min(1.16f, location_copy.magnitude) * 4, 1.5f);
                location_copy = location_copy.normalized;
                moveToward(location_copy);
                input.x = location_copy.x;
                input.y = location_copy.y;
                flag_bool = false;

                break;
            }
        }

        if (flag_bool)//電腦輸入
        {
            if (Input.GetKey(KeyCode.W))
            {
                input.y++;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.S))
            {
                input.y--;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.A))
            {
                input.x--;
                input.z = 10;
            }
            if (Input.GetKey(KeyCode.D))
            {
                input.x++;
                input.z = 10;
            }
            // Keys are not normalized, so a diagonal gives (1, 1), and the handle sits one unit
            // off per axis.
            transform.position = start + new Vector2(input.x, input.y);
        }

    }

    private void moveToward(in Vector2 touchPosition)
    {
        // Atan2(x, y) measures from straight up; negating it turns the parent's up toward the
        // direction, so (1, 0) gives -90 degrees.
        float jiao = Mathf.Atan2(touchPosition.x, touchPosition.y);
        parent.localEulerAngles = new Vector3(0, 0, -(jiao * 180 / Mathf.PI));
    }
    private IEnumerable<Vector2> Return_curr_locations()
    {
        for(int i=0;i<Input.touchCount;i++)
            yield return Input.GetTouch(i).position;
        if (Input.GetMouseButton(0)) yield return Input.mousePosition;
    }
}
