/*
 * Pairs one UI object with one game state; UpdateState shows the object only when the target
 * matches and hides it otherwise.
 */
using UnityEngine;

[System.Serializable]
public class GameStateUIObject
{
    [SerializeField]
    private GameState gameState;

    [SerializeField]
    private GameObject uiGameObject;

    public void UpdateState(GameState targetGameState)
    {
        uiGameObject.SetActive(gameState == targetGameState);
    }
}
