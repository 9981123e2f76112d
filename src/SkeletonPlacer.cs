/*
 * Lets the player place and remove skeletons with the mouse through the Placing input actions.
 * Update tracks the cursor's world position. Place spends one of PlayerMotor's souls to spawn the
 * selected prefab there as a child of this object, and Remove deletes a collider under the cursor
 * only if it is such a child. Up, Down, Left and Right choose which prefab Place uses.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class SkeletonPlacer : MonoBehaviour
{
    private PlayerInput _input;
    public GameObject skeletonLeft;
    public GameObject skeletonRight;
    public GameObject skeletonUp;
    public GameObject skeletonDown;
    public GameObject currentSkeleton;
    PlayerMotor pm;
    public AudioSource placed;
    void Awake()
    {
        // Created in Awake, which runs before OnEnable, so the enable handler can subscribe to its
        // actions.
        _input = new PlayerInput();
        _input.Disable();
        pm = gameObject.GetComponent<PlayerMotor>();
    }
    Vector3 worldPosition;

    void Update()
    {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = Camera.main.nearClipPlane;
        worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
    }

    private void OnEnable()
    {
        _input.Enable();
        _input.Placing.Enable();
        _input.Placing.PlaceSkeleton.performed += Place;
        _input.Placing.RemoveSkeleton.performed += Remove;
    }
    private void OnDisable()
    {
        _input.Disable();
        _input.Placing.Disable();
        _input.Placing.PlaceSkeleton.performed -= Place;
        _input.Placing.RemoveSkeleton.performed -= Remove;
    }

    private void Place(InputAction.CallbackContext place)
    {
        // With zero souls, nothing is spawned, no sound plays and the count is left unchanged.
        if(pm.souls >= 1) 
        {
            placed.Play();
            Instantiate(currentSkeleton, worldPosition, Quaternion.identity, transform);
            pm.souls--;
        }
    }

    private void Remove(InputAction.CallbackContext remove)
    {
        Collider2D hit = Physics2D.OverlapPoint(worldPosition);
        if (hit != null && hit.transform.parent == transform)
        {
            Destroy(hit.gameObject);
        }
    }

    public void Up()
    {
        currentSkeleton = skeletonUp;
    }
    public void Down()
    {
        currentSkeleton = skeletonDown;
    }
    public void Left()
    {
        currentSkeleton = skeletonLeft;
    }
    public void Right()
    {
        currentSkeleton = skeletonRight;
    }
}
