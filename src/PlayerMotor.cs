using UnityEngine;

/// <summary>
/// Holds the player's souls: SoulScript adds one per soul gathered, SkeletonPlacer spends one per
/// skeleton placed.
/// </summary>
public class PlayerMotor : MonoBehaviour
{
    public int souls;
}
