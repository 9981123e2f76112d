/*
 * Makes a skeleton fire a shot prefab from its position every 0.6 seconds, with skeleNum choosing
 * the z offset added to the shot's rotation. Update fires only while shoot is false, then sets it
 * and starts ShootTimer, which clears it after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootingSkeleton : MonoBehaviour
{
    public GameObject shot;
    public bool shoot;
    /// <summary>
    /// Values 1 to 4 add 0, 90, 180 or 270 degrees to the z value; any other value matches no
    /// branch, so the skeleton never fires.
    /// </summary>
    public int skeleNum;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (skeleNum == 1 && shoot == false)
        {
            Instantiate(shot, transform.position, Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, transform.rotation.z)));
            shoot = true;
            StartCoroutine(ShootTimer());
        }
        if (skeleNum == 2 && shoot == false)
        {
            Instantiate(shot, transform.position, Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, transform.rotation.z + 90)));
            shoot = true;
            StartCoroutine(ShootTimer());
        }
        if (skeleNum == 3 && shoot == false)
        {
            Instantiate(shot, transform.position, Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, transform.rotation.z + 180)));
            shoot = true;
            StartCoroutine(ShootTimer());
        }
        if (skeleNum == 4 && shoot == false)
        {
            Instantiate(shot, transform.position, Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, transform.rotation.z + 270)));
            shoot = true;
            StartCoroutine(ShootTimer());
        }
    }
    private IEnumerator ShootTimer()
    {
        // While this wait runs, shoot stays true and every Update branch is skipped, so at most
        // one shot leaves per 0.6 seconds.
        yield return new WaitForSeconds(.6f);
        shoot = false;
    }
}
