using UnityEngine;

/// <summary>
/// Flies a body part toward a world target after the burst and reports arrival to the player state
/// machine.
/// </summary>
public class BodyPartGoTo : MonoBehaviour
{
    public Vector2 target;
    public bool active;     //是否身體組裝
    private float upForce;
    private bool tracker;

    void Start()
    {
        upForce = 4f;
        tracker = true;
    }
    private void move2target()//移動到目標地
    {
        // Direction is from the part to the target plus a shrinking lift, normalized, so speed stays
        // 10 units per second however far the target is.
        transform.position += new Vector3(target.x - transform.position.x, target.y - transform.position.y + upForce, 0).normalized * Time.deltaTime * 10;

        // Arrival is within 1.8 units, or when the lift has run out; either way only parts flagged
        // active snap into place.
        if ((active && (new Vector2(transform.position.x, transform.position.y) - target).magnitude < 1.8 ) || (active && upForce <= 0))//到達目標地
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            transform.position = target;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            // Sleeping after zeroing velocity keeps the snapped part from falling away under
            // gravity.
            gameObject.GetComponent<Rigidbody2D>().Sleep();//進入休眠狀態,重力也不起作用了
            // Clearing tracker stops further moves, so arrival is reported once per part.
            tracker = false;

            player playerControler = GameObject.Find("Canvas").GetComponent<player>();
            // Code 2 with num 2 is the "parts in place" event handled only while the player is in
            // state 20.
            playerControler.SetStateNum(2, 2);

        }
        if(upForce>0)
        {
            // Lift drains one unit per second, so from 4 it reaches zero after about 4 seconds.
            upForce -= Time.deltaTime;
        }
        else
        {
            upForce = 0;
        }
        if (upForce <= 0)
        {
            if (!active)
            {
                // Parts not used in the rebuild vanish once the lift is spent.
                gameObject.SetActive(false);//失活
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tracker)
        {
            move2target();
        }
    }
}
