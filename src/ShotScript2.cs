/*
 * Projectile with no aiming of its own: it keeps the rotation it was instantiated with, moves
 * along its local right axis at speed units per second, and destroys itself on any contact or
 * after ten seconds.
 */
using System.Collections;
using UnityEngine;

public class ShotScript2 : MonoBehaviour
{
    public float speed;
    private Vector2 direction;
    void Awake()
    {
        
    }

    void Start()
    {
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
