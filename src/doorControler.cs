/*
 * On Player contact, asks the Canvas player to enter map 2; only the head state acts.
 */
using UnityEngine;

public class doorControler : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "Player")
        {
            player playerControler = GameObject.Find("Canvas").GetComponent<player>();
            playerControler.goMap2(); 
        }
    }
}
