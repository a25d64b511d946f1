using UnityEngine;

/// <summary>
/// Crate that turns the head into body 2, then hides itself for 5 seconds.
/// </summary>
public class box2 : MonoBehaviour
{
    private void set_box2_active()
    {
        gameObject.SetActive(true);
    }
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "Player" )
        {
            Debug.Log("box2 active");
            
            player playerControler = GameObject.Find("Canvas").GetComponent<player>();
            // In state 2 the head becomes body 2; in state 1 the level fails and resets; elsewhere the
            // touch is spent but does nothing.
            playerControler.SetStateNum(1, 3);
            gameObject.SetActive(false);
            // The string must match the method name, or the crate never reappears.
            base.Invoke("set_box2_active", 5);
        }
    }
}
