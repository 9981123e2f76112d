using UnityEngine.InputSystem;

/// <summary>
/// The wrapper generated from the game's input actions. Placing is its only map, so the map is the
/// wrapper itself.
/// </summary>
public class PlayerInput
{
    public readonly InputAction PlaceSkeleton = new InputAction("PlaceSkeleton", "<Mouse>/leftButton");
    public readonly InputAction RemoveSkeleton = new InputAction("RemoveSkeleton", "<Mouse>/rightButton");

    public PlayerInput Placing => this;

    public void Enable()
    {
        PlaceSkeleton.Enable();
        RemoveSkeleton.Enable();
    }

    public void Disable()
    {
        PlaceSkeleton.Disable();
        RemoveSkeleton.Disable();
    }
}
