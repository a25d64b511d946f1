/*
 * Pushes the full body with a ConstantForce2D that keeps applying whatever SetForce last set.
 * Jumps happen only while its collider touches the groundLay layer.
 */
using UnityEngine;

public class fullBody : MonoBehaviour
{
    //存放流變數
    ConstantForce2D force_on;
    float speed;
    Collider2D ground;
    // Start is called before the first frame update
    void Start()
    {
        force_on = gameObject.GetComponent<ConstantForce2D>();
        speed = 25;
        ground = GetComponent<Collider2D>();//判斷地面
    }
    public void SetForce(in Vector3 myjoyStick)
    {
        if (ground.IsTouchingLayers(LayerMask.GetMask("groundLay")))
        {
            // On the ground x=1, z=10 at 60 fps gives about 4.17. In the air the horizontal part
            // drops to a tenth, and the vertical part stays at 30% in both cases.
            force_on.force = new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed*0.3f);//加減
        }
        else
        {
            force_on.force = new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed * 0.1f, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed * 0.3f);//加減
        }
    }
    public void My_jump()
    {
        if (ground.IsTouchingLayers(LayerMask.GetMask("groundLay")))
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 400));
        }
    }
}
