/*
 * Shows a countdown value fed by MissionController, formatted with no decimals, and "Go!" once the
 * time drops below one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoundownController : MonoBehaviour {

    [SerializeField]
    private Text text;

    private float lastTimeUpdate;

    [SerializeField]
    private Image panel;

    private int cnt = 0;

	void Start ()
    {
      
    }

    public void SetTime(float time)
    {
        // 2.4 shows "2", 2.6 shows "3", and 0.6 shows "Go!".
        text.text = time >= 1f ? time.ToString("f0") : "Go!";
        
    }
}
