/*
 * Sends (1,1) on Player contact: the full body becomes the head, and the second body becomes the
 * full body.
 */
using UnityEngine;

public class tempbox3 : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "Player")
        {
            player playerControler = GameObject.Find("Canvas").GetComponent<player>();
            playerControler.SetStateNum(1, 1);
        }
    }
}
