/*
 * Uses the full body's scheme with speed 50 and a jump force of 100. It also sets a torque of x
 * times the frame time, on the ground and in the air.
 */
using UnityEngine;

public class head : MonoBehaviour
{
    //存放流變數
    ConstantForce2D force_on;
    float speed;
    Collider2D ground;
    // Start is called before the first frame update
    void Start()
    {
        force_on = gameObject.GetComponent<ConstantForce2D>();
        speed = 50;
        ground = GetComponent<Collider2D>();//判斷地面
    }
    public void SetForce(in Vector3 myjoyStick)
    {
        if (ground.IsTouchingLayers(LayerMask.GetMask("groundLay")))
        {
            // With x=1, z=10 at 60 fps the horizontal push is about 8.33, twice the full body's.
            force_on.force = new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed * 0.3f);//加減
            force_on.torque = myjoyStick.x * Time.deltaTime;//轉動
        }
        else
        {
            force_on.force = new Vector2(myjoyStick.x * Time.deltaTime * myjoyStick.z * speed * 0.1f, myjoyStick.y * Time.deltaTime * myjoyStick.z * speed * 0.3f);//加減
            force_on.torque = myjoyStick.x * Time.deltaTime;//轉動
        } 
    }

    public void My_jump()
    {
        if (ground.IsTouchingLayers(LayerMask.GetMask("groundLay")))
        {
            // A single upward impulse, given only while grounded.
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100));
        }
    }
}
