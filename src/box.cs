/*
 * On contact with a Player-tagged object, sends event (2, 1), which bursts the full body.
 */
using UnityEngine;

public class box : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "Player")
        {
            player playerControler = GameObject.Find("Canvas").GetComponent<player>();
            playerControler.SetStateNum(2, 1);
        }
    }
}
