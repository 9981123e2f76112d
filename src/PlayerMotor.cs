/*
 * Holds the player's soul count, which Play prints and tests set.
 */
using UnityEngine;

public class PlayerMotor : MonoBehaviour
{
    public int souls;
}
