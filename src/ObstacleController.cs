using UnityEngine;

/// <summary>
/// An obstacle: the runner's trigger (tagged Player) meeting it ends the run, unless a shield is
/// on; then the runner kicks it away and runs on.
/// </summary>
public class ObstacleController : MonoBehaviour
{
    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            if (GameController.instance.shield || GameController.instance.constantShield)
            {
                c.transform.root.GetComponent<UserInteraction>().PlayerKickSound();
                Destroy(gameObject);
            }
            else
            {
                GameManager.instance.GameOver = true;
            }
        }
    }
}
