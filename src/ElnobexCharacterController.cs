/*
 * Holds the player's input flag, which starts true and is cleared at game over.
 */
using UnityEngine;

public class ElnobexCharacterController : MonoBehaviour {
    public bool InputEnabled { get; set; } = true;
}
