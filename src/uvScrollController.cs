/*
 * Component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class uvScrollController : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
