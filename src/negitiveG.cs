using UnityEngine;

/// <summary>
/// Crate that raises the head's drive strength for 5 seconds.
/// </summary>
public class negitiveG : MonoBehaviour
{
    private void set_force_f()
    {
        GameObject.Find("Canvas").GetComponent<player>().set_negative(false);
        
    }
    private void OnCollisionEnter2D(Collision2D Collision)
    {
        if (Collision.gameObject.tag == "Player")
        {
            Debug.Log("box negative active");
            GameObject.Find("Canvas").GetComponent<player>().set_negative(true);
            // Invoke is by name; renaming set_force_f stops the effect from ending. A new touch
            // cancels the earlier end, so the effect lasts 5 s from the latest touch.
            base.CancelInvoke("set_force_f");
            base.Invoke("set_force_f", 5);

        }
    }
}
