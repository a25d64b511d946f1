/*
 * On any Player-tagged contact, moves the object named playerHead to (0, 35, 0).
 */
using UnityEngine;

public class sky : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        Debug.Log("sky check");
        if (Collision.gameObject.tag == "Player")
        {
            Debug.Log("sky active");

            GameObject.Find("playerHead").transform.position = new Vector3(0, 35, 0);
        }
    }
}
