using UnityEngine.InputSystem;

/// <summary>
/// The wrapper the Input System generates from the game's actions: map Placing, with PlaceSkeleton on
/// the left mouse button and RemoveSkeleton on the right.
/// </summary>
public class PlayerInput
{
    public readonly PlacingActions Placing = new PlacingActions();

    public void Enable() => Placing.Enable();

    public void Disable() => Placing.Disable();

    public class PlacingActions
    {
        public readonly InputAction PlaceSkeleton = new InputAction("PlaceSkeleton", "<Mouse>/leftButton");
        public readonly InputAction RemoveSkeleton = new InputAction("RemoveSkeleton", "<Mouse>/rightButton");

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
}
