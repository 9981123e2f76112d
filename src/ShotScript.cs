/*
 * Projectile that aims from its spawn point toward the mouse cursor's world position, then flies
 * straight at speed units per second until it touches any collider or trigger or ten seconds pass.
 */
using System.Collections;
using UnityEngine;

public class ShotScript : MonoBehaviour
{
    public float speed;
    private Vector2 direction;
    Vector3 worldPosition;
    void Awake()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = Camera.main.nearClipPlane;
        worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        // Awake runs before Start, so the aim uses the cursor at spawn time; for example, a spawn
        // at (0,0) with the cursor at (3,4) gives direction (3,4).
        direction = new Vector2(worldPosition.x, worldPosition.y) - new Vector2(transform.position.x, transform.position.y);
    }

    void Start()
    {
        transform.right = direction;
        StartCoroutine(ShotTimer());
    }
    void Update()
    {
        transform.position += transform.right * speed * Time.deltaTime;
    }

    private IEnumerator ShotTimer()
    {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
