/*
 * Spawns one fodder, shield or tank enemy prefab at the spawner's position, with no rotation, each
 * time the matching public method is called.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject FodderEnemy;
    public GameObject ShieldEnemy;
    public GameObject TankEnemy;
    public void Fodder()
    {
        Instantiate(FodderEnemy, transform.position, Quaternion.identity);
    }
    public void Tank()
    {
        Instantiate(TankEnemy, transform.position, Quaternion.identity);
    }
    public void Shield()
    {
        Instantiate(ShieldEnemy, transform.position, Quaternion.identity);
    }
}
