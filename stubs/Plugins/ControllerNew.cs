// Stand-in for the VK sign-in plugin's controller. A sign-in service can't be had here: Login
// always refuses.
using UnityEngine;

public class ControllerNew : MonoBehaviour
{
    public bool isLoggedIn { get; private set; }

    public void Login()
    {
        isLoggedIn = false;
        Debug.Log("[VK] sign-in refused: no VK service here");
    }
}
