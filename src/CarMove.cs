/*
 * Moves its object down by moveSpeed local units each frame and destroys it three seconds after
 * Start.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    public float moveSpeed = 0.1f;

    private void Start()
    {
        Invoke("DestroySelf", 3);
    }

    private void DestroySelf()
    {
        Destroy(this.gameObject);
    }

    private void Update()
    {
        transform.Translate(Vector3.down * moveSpeed);
    }
}
