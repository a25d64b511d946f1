/*
 * Keeps a current health, a maximum and a pending change. Update feeds the pending change into the
 * current value a little each frame and sets the bars' sizeDelta widths to the value and to the
 * maximum plus 2. changeHealth queues changes and moves the maximum at once.
 */
using UnityEngine;

public class health : MonoBehaviour
{
    private float health_num_max;
    private float health_num_curr;
    private float health_num_change;
    public GameObject background_gobj;
    public GameObject cur_gobj;
    // Start is called before the first frame update
    void Start()
    {
        health_num_max = 100.0f;
        health_num_curr = health_num_max;
        update_state(health_num_max, health_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(health_num_change) != 0)
        {
            // Each frame moves 2·dt of what is pending. At 60 fps a pending -10 applies about
            // -0.33 and leaves -9.67, so the pending amount decays and the total applied nears the
            // request.
            health_num_curr += health_num_change * Time.deltaTime * 2;
            health_num_change -= health_num_change * Time.deltaTime * 2;

            if (health_num_curr > health_num_max)
            {
                health_num_curr = health_num_max;
            }
            update_state(health_num_max, health_num_curr);
        }
    }
    private void update_state(float health_max, float health_curr)
    {
        cur_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_curr, 19);
        background_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_max + 2, 22);
    }
    public bool changeHealth(float changeMaxHealth, float changeCurrHealth)//>0增幅,<0減幅
    {
        // Refused when current plus request plus what is still pending would not stay above zero;
        // nothing changes then.
        if (health_num_curr + changeCurrHealth + health_num_change > 0)
        {
            // Raising the maximum also queues the same rise in current health, plus 0.001.
            health_num_change += changeMaxHealth < 0 ? changeCurrHealth : changeCurrHealth + changeMaxHealth+0.001f;
            health_num_max += changeMaxHealth;
            // A lower maximum clamps the value and redraws the bars now, even with nothing pending.
            health_num_curr = Mathf.Min(health_num_curr, health_num_max);
            update_state(health_num_max, health_num_curr);
            return true;
        }
        return false;
    }

    public float gethealth()
    {
        return health_num_curr;
    }
    public float gethealth_max()
    {
        return health_num_max;
    }
}
