/*
 * When the Player enters this trigger, spawns the next platform offset units ahead on z, at x and
 * y zero. A configured single platform takes priority. Otherwise a random tiled ground is used
 * once the tutorial is passed or no tutorial platform is set, and the tutorial platform is used
 * before that.
 */
using UnityEngine;

public class TriggerAddnewPlatform : MonoBehaviour {

	public GameObject[] _tiledGrounds;
    public float offset = 25f;

    public bool useSingle = false;
    public GameObject singlePlatform;

    public GameObject tutorialPlatform;
    /// <summary>
    /// Set after the first spawn, so each trigger adds only one platform.
    /// </summary>
    bool onTriggerEnterCall = false;
    void OnTriggerEnter(Collider __col)
    {
        if (!onTriggerEnterCall)
        {
            if (__col.CompareTag("Player"))
            {
                if (useSingle && singlePlatform)
                {
                    Instantiate(singlePlatform, new Vector3(0, 0, transform.position.z + offset), Quaternion.identity);
                    onTriggerEnterCall = true;
                    return;
                }
                else
                {
                    Debug.Log(SaveLoadData.isTutorialPassed);
                    if (SaveLoadData.isTutorialPassed || tutorialPlatform == null)
                    {
                        // The integer range excludes the length, so any element can be picked.
                        int index = UnityEngine.Random.Range(0, _tiledGrounds.Length);

                        Debug.Log(index.ToString() + " index  from " + _tiledGrounds.Length.ToString());
                        Instantiate(_tiledGrounds[index], new Vector3(0, 0, transform.position.z + offset), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(tutorialPlatform, new Vector3(0, 0, transform.position.z + offset), Quaternion.identity);
                    }
                    onTriggerEnterCall = true;

                }



            }
        }
        
    }

}
