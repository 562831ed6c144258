/*
 * Ends the game by finding the Player-tagged object, turning off its controller's input, and
 * logging the end.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public void GameOver() {
        GameObject.FindGameObjectWithTag("Player").GetComponent<ElnobexCharacterController>().InputEnabled = false;
        Debug.Log("Game Over");
    }
}
