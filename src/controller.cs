/*
 * Finds the health bar, power bar, joystick handle and two buttons under Canvas by name and passes
 * calls through to them. This lets the player script reach the UI through one object. It also
 * moves its own transform to follow a given position. Every lookup happens in Start, so Start must
 * run before any other method is called.
 */
using UnityEngine;

public class controller : MonoBehaviour
{
    //獲取其他參數
    private power p;
    private health h;
    private MyjoyStick joyStick;
    //狀態休整
    private bool p_state;
    private button b1;
    private button b2;
    private Transform background;
    private float width;//鏡頭寬
    private float height;//鏡頭高

    // Start is called before the first frame update
    void Start()
    {
        p_state = true;
        Application.targetFrameRate = 60;
        p = GameObject.Find("Canvas").transform.Find("p").GetComponent<power>();
        h = GameObject.Find("Canvas").transform.Find("h").GetComponent<health>();
        joyStick = GameObject.Find("Canvas").transform.Find("joystick").Find("background").Find("handle").GetComponent<MyjoyStick>();

        b1 = GameObject.Find("Canvas").transform.Find("button1").GetComponent<button>();
        b2 = GameObject.Find("Canvas").transform.Find("button2").GetComponent<button>();
        // The follow margins are a fifth of the world coordinates of the screen's bottom-right
        // corner.
        width = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x * 0.2f;
        height = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).y * 0.2f;
    }
    /// <summary>
    /// The maximum change goes to changeHealth first. False means the request would take health to
    /// zero or below and was refused.
    /// </summary>
    public bool SetHealth(float curr, float max = 0)
    {
        return h.changeHealth(max, curr);
    }
    public bool SetPower(float curr, float max = 0)
    {
        return p.changePower(max, curr);
    }
    public bool SetHealth_max(float max)
    {
        return h.changeHealth(max, 0.001f);
    }
    public bool SetPower_max(float max)
    {
        return p.changePower(max, 0.001f);
    }
    public float GetHealth()
    {
        return h.gethealth();
    }
    public float GetHealth_max()
    {
        return h.gethealth_max();
    }
    public float GetPower()
    {
        return p.getPower();
    }
    public Vector3 GetUserInput()
    {
        return joyStick.input;
    }
    public bool GetState()
    {
        // Also refreshes the stored state; alive means health above 0.001.
        p_state = h.gethealth() > 0.001;
        return p_state;
    }
    public void SetDie()
    {
        transform.position = new Vector3(0, 0, -10);
    }

    public bool Button1_down()
    {
        return b1.onClick();
    }

    public bool Button2_down()
    {
        return b2.onClick();
    }
    public void follow_Head(Vector3 headLocation)
    {
        float width_move=0;
        // Horizontal follow starts only once the gap passes the margin. Speed is the gap times its
        // size, so a gap of 2 moves 4 units per second.
        if(Mathf.Abs(transform.position.x - headLocation.x) - width > 0.01)
        {
            width_move = headLocation.x - transform.position.x;
        }
        float height_move=0;
        if (Mathf.Abs(transform.position.y - headLocation.y) - height > -12)
        {
            // The vertical target sits 1.5 above the followed position, with the same squared
            // speed.
            height_move = headLocation.y - transform.position.y+1.5f;
        }
        transform.Translate(Time.deltaTime * Mathf.Abs(width_move) * width_move, Time.deltaTime * Mathf.Abs(height_move) * height_move, 0);
    }
}
