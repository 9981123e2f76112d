/*
 * Soul pickup that turns toward the object tagged Player every frame and moves at speed units per
 * second. On touching it, the soul plays the shared sound, adds one to PlayerMotor.souls and
 * destroys itself.
 */
using UnityEngine;

public class SoulScript : MonoBehaviour
{
    public float speed;
    private Vector2 direction;
    Vector3 worldPosition;
    public PlayerMotor player;
    public AudioSource soulSound;
    void Awake()
    {
        worldPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
    }

    void Start()
    {
        // The sound source sits on another object found by tag, so it keeps playing after this
        // soul is destroyed.
        soulSound = GameObject.FindGameObjectWithTag("Soulsound").GetComponent<AudioSource>();
    }
    void Update()
    {
        worldPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        direction = new Vector2(worldPosition.x, worldPosition.y) - new Vector2(transform.position.x, transform.position.y);
        transform.right = direction;
        transform.position += transform.right * speed * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            soulSound.Play();
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
            player.souls++;
            Destroy(this.gameObject);
        }
    }
}
