/*
 * Runs the character as a state machine in playerNum: 1 is the full body, 2 the head, 3 a second
 * body and 20 the pause after the full body bursts. Collision scripts report events through
 * SetStateNum(num, code), which swaps the active character object and moves the state. Update
 * reads the joystick and buttons each frame and drives only the current state's object, then has
 * the controller follow it.
 */
using UnityEngine;

public class player : MonoBehaviour
{

    public GameObject api;//完整遊戲裝置
    controller controller;
    Vector3 myjoyStick;

    public Animator animator;
    private int playerNum;
    private GameObject player1;
    private GameObject player2;
    private GameObject player3;
    private GameObject bodyParts;

    /// <summary>
    /// Seconds left before each button may fire again, counted down in Update.
    /// </summary>
    float buttonTimer_1;
    float buttonTimer_2;
    bool negativeG_Flag;
    /// <summary>
    /// True only when the button is held and its cooldown is over. It then restarts a one-second
    /// cooldown, so holding fires once a second.
    /// </summary>
    private bool getButtonState_1()//自動為1秒cd時間
    {
        if (controller.Button1_down() && buttonTimer_1 <= 0)
        {
            buttonTimer_1 = 1f;
            return true;
        }
        return false;
    }
    public void set_negative(bool input_bool)
    {
        negativeG_Flag = input_bool;
    }
    private bool getButtonState_2()//自動為1秒cd時間
    {
        if (controller.Button2_down() && buttonTimer_2 <= 0)
        {
            buttonTimer_2 = 1f;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Shows the parts and the head, places the head 2 left and 1 below the full body, then hides
    /// the full body.
    /// </summary>
    private void explosion()
    {
        Debug.Log("exploction");
        bodyParts.SetActive(true);
        player2.SetActive(true);
        var new_location = player1.transform.position;
        new_location.y -= 1;
        new_location.x -= 2;
        player2.transform.position = new_location;
        player1.SetActive(false);
    }

    private void becomeBody2()//將人變回身體2
    {
        Debug.Log("becomeBody2");
        var new_location = player2.transform.position;
        player2.SetActive(false);
        new_location.y += 0;
        new_location.x += 0;
        player3.SetActive(true);
        player3.transform.position = new_location;
    }
    /// <summary>
    /// Only in state 2 does touching the door move the head to (0, -2, 0).
    /// </summary>
    public void goMap2()//碰到進地圖2的閥門，進入地圖2開始。
    {
        if (playerNum != 2)//錯誤狀態跳出
        {
            return;
        }
        player2.transform.position = new Vector3(0, -2, 0);
    }
    public void backToPlayer1()//將人變回完整
    {
        Debug.Log("becomeBody2");
        var new_location = player3.transform.position;
        player3.SetActive(false);
        new_location.y += 0;
        new_location.x += 0;
        player1.SetActive(true);
        player1.transform.position = new_location;

    }
    /// <summary>
    /// Leaves the state unchanged; the controller moves its own object to (0, 0, -10).
    /// </summary>
    public void dieAndReset()
    {
        Debug.Log("die and reset");
        controller.SetDie();
    }

    void changeStateNum2()
    { 
        playerNum = 2;
    }
    /// <summary>
    /// Events come from several places: box sends (2,1), box2 sends (1,3), tempbox3 and button 1 in
    /// state 3 send (1,1), and each arriving body part sends (2,2). Any pair the current state does
    /// not handle is ignored, except in state 1.
    /// </summary>
    public void SetStateNum(in byte num, in byte code)//設置人物狀態轉移
    {
        Debug.Log("Player num:"+ playerNum.ToString());
        switch (playerNum)
        {
            case 1:
            {
                    if (code == 1 && num == 2)//在player1時，碰到box1--->炸開
                    {
                        // Head controls do not run in state 20; they start once state 2 is set.
                        playerNum = 20;
                        explosion();
                    }
                    else if (num ==1 && code==1)//在player1時，碰到tempbox3 --->下地図
                    {
                        // The same swap as explosion without the body parts, going straight to the
                        // head state.
                        player2.SetActive(true);
                        var new_location = player1.transform.position;
                        new_location.y -= 1;
                        new_location.x -= 2;
                        player2.transform.position = new_location;
                        player1.SetActive(false);
                        playerNum = 2;

                    }
                    else if (num == 1)//在player1時從錯誤的通道出來
                    {
                        //通關失敗
                        dieAndReset();
                    }
                    else//錯誤狀態數，跳出
                    {
                        // Any other event in state 1 sets 255 and re-enters, which lands in
                        // default and logs an error. Update's default later sets the state back to
                        // 1.
                        playerNum = 255;
                        SetStateNum(2, 1);
                    }
                    break;
            }
            case 2:
            {
                if (code == 3 && num == 1)// 在player2時，碰到box2 --->變成身體2
                {
                    becomeBody2();
                    playerNum = 3;
                }    
                else
                { }
                break;
            }
            case 3:
            {
                if (code == 1 && num == 1)//在player3時，碰到box3 --->變回完整
                {
                    backToPlayer1();
                    playerNum = 1;
                }    
                else
                {}
                break;
            }
            case 20:
            {
                // Every arriving part sends this, so several timers may be queued. changeStateNum2
                // is called by name after 3 seconds and sets state 2.
                if (num == 2 && code == 2)//炸開後身體部分到位 --->切換到頭部
                {
                    /*    twait for 3s  */
                    base.Invoke("changeStateNum2", 3);
                }
                break;
            }
            default:
            {
                Debug.Log("error on change state");
                break;
            }
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so each object is found before it is
        // hidden. The head, parts and second body start hidden, and the full body starts active.
        this.player2 = GameObject.Find("playerHead");
        this.player2.SetActive(false);
        bodyParts = GameObject.Find("bodyPart");
        bodyParts.SetActive(false);
        playerNum = 1;
        controller = api.GetComponent<controller>();
        player1 = GameObject.Find("playerFull");
        player3 = GameObject.Find("player2");
        player3.SetActive(false);


    }

    // Update is called once per frame
    void Update()
    {

        // Power refills by 10 per second through the controller's queue.
        controller.SetPower(10 * Time.deltaTime);
        if (buttonTimer_1 > 0)
        {
            buttonTimer_1 -= Time.deltaTime;
        }
        if (buttonTimer_2 > 0)
        {
            buttonTimer_2 -= Time.deltaTime;
        }
        #region  update for each playstate
        // This is a copy, so the negative-gravity boost below does not change the joystick's own
        // value.
        myjoyStick = controller.GetUserInput();//獲取輸入方向
        switch (playerNum)
        {
            case 1:
            {
                    #region 改變方向
                    // Keeps the full body upright every frame.
                    player1.transform.up = Vector2.up;
                    // The sign of x times strength picks the facing. The 0.001 dead zone keeps the
                    // last facing when idle.
                    float angle = myjoyStick.x * myjoyStick.z;
                    if (angle > 0.001)
                    {
                        player1.GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else if (angle < -0.001)
                    {
                        player1.GetComponent<SpriteRenderer>().flipX = false;
                    }
                    #endregion

                    #region 切換動畫
                    animator.SetFloat("speed", Mathf.Abs(angle));
                    #endregion

                    #region button event
                    if (getButtonState_1())
                    {
                        Debug.Log("11");
                    }
                    // On a jump frame SetForce is skipped, so the previous frame's force keeps
                    // acting.
                    if (getButtonState_2())
                    {

                        Debug.Log("12");
                        player1.GetComponent<fullBody>().My_jump();

                    }
                    else if (myjoyStick.z > 0.2)
                    {
                        // A strength of 0.2 or less counts as no input and clears the force.
                        player1.GetComponent<fullBody>().SetForce(myjoyStick);//移动
                    }
                    else
                    {
                        player1.GetComponent<fullBody>().SetForce(new Vector3(0, 0, 0));//停
                    }
                    #endregion

                    controller.follow_Head(player1.transform.position);//相机跟随头部
                    break;
            }
            case 2:
            {
                if (getButtonState_2())
                {
                    Debug.Log("22");
                    this.player2.GetComponent<head>().My_jump();
                }
                if (negativeG_Flag)
                {
                    // While the effect is on, strength rises by 25. With no direction, x and y are
                    // zero and the force stays zero.
                    myjoyStick.z += 25;
                }

                if (myjoyStick.z > 0.1)
                {
                    this.player2.GetComponent<head>().SetForce(myjoyStick);
                }
                else
                {
                    this.player2.GetComponent<head>().SetForce(new Vector3(0, 0, 0));
                }
                controller.follow_Head(this.player2.transform.position);

                break;
            }
            case 3:
            {
                // Here the children flip opposite to the full body: moving right clears flipX.
                float angle = myjoyStick.x * myjoyStick.z;
                Debug.Log(angle);
                if (angle > 0.001)//動畫和翻轉
                {
                    foreach (Transform son in player3.transform)
                    {
                        son.GetComponent<SpriteRenderer>().flipX = false;
                        Debug.Log(false);
                    }
                }
                else if (angle < -0.001)//動畫和翻轉
                {
                    foreach (Transform son in player3.transform)
                    {
                        son.GetComponent<SpriteRenderer>().flipX = true;
                        Debug.Log(true);
                    }
                }
                //state event
                if (getButtonState_1())
                {
                    Debug.Log("12");
                    player playerControler = GameObject.Find("Canvas").GetComponent<player>();
                    // Sends (1,1), which in this state returns the second body to the full body.
                    playerControler.SetStateNum(1, 1);
                }

                //button line 
                if (getButtonState_2())
                {
                    Debug.Log("22");
                }
                // Moved by Translate rather than forces: strength 10 moves 10 units per second
                // along the direction.
                player3.transform.Translate((Vector2)myjoyStick * myjoyStick.z * Time.deltaTime);
                controller.follow_Head(player3.transform.position);


                break;
            }
            case 20:
            {
                // In the burst state the camera target is the object named body, looked up by name
                // every frame.
                controller.follow_Head(GameObject.Find("body").transform.position);//相机跟随头部
                break;
            }
            default:
            {
                Debug.Log("unknon playerNum");
                // Unknown states, 255 included, fall back to the full body state.
                playerNum = 1;
                break;
            }
        }

        #endregion
    }
}
