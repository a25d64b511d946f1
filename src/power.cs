/*
 * Tracks current and maximum power and applies queued changes gradually in Update. Both are drawn
 * as bar widths on the children backGround_p and pow, which Start finds by name. The player queues
 * 10 per second through changePower every frame.
 */
using UnityEngine;

public class power : MonoBehaviour
{
    private float power_num_max;
    private float power_num_curr;
    private float power_num_change;
    private RectTransform background_obj;
    private RectTransform cur_obj;
    // Start is called before the first frame update
    void Start()
    {
        background_obj =  transform.Find("backGround_p").GetComponent<RectTransform>();
        cur_obj = transform.Find("pow").GetComponent<RectTransform>();
        power_num_max = 100.0f;
        power_num_curr = power_num_max;
        update_state(power_num_max, power_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(power_num_change) != 0)
        {
            // The pending amount shrinks by the share applied: with 10 pending and a 1/30 s frame,
            // about 0.67 is added and 9.33 stays. The current value is capped at the maximum.
            power_num_curr += power_num_change  * Time.deltaTime * 2;
            power_num_change -= power_num_change * Time.deltaTime * 2;

            if (power_num_curr > power_num_max)
            {
                power_num_curr = power_num_max;
            }
            update_state(power_num_max, power_num_curr);
        }
    }
    private void update_state(float power_max, float power_curr)
    {
        cur_obj.sizeDelta = new Vector2(power_curr, 19);
        background_obj.sizeDelta = new Vector2(power_max + 2, 22);
    }
    public bool changePower(float changeMaxPower, float changeCurrPower)//>0增幅,<0減幅
    {
        
        // Counting the pending change judges each request against where the value will end up. A
        // refused request changes nothing and returns false.
        if (power_num_curr + changeCurrPower + power_num_change > 0)
        {
            // Even with no change to the maximum, 0.001 is added, so a per-frame refill of 0.167
            // queues 0.168.
            power_num_change += changeMaxPower < 0 ? changeCurrPower : changeCurrPower + changeMaxPower + 0.001f;
            power_num_max += changeMaxPower;
            // A lower maximum clamps the value and redraws the bars now, even with nothing pending.
            power_num_curr = Mathf.Min(power_num_curr, power_num_max);
            update_state(power_num_max, power_num_curr);
            return true;
        }
        return false;
    }

    public float getPower()
    {
        return power_num_curr;
    }
    public float getPower_max()
    {
        return power_num_max;
    }
}
