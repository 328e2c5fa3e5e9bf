/*
 * Start begins loading the main scene asynchronously but holds its activation. Update counts
 * through logoImages every imageShowTime seconds and allows the scene to activate after the last
 * index. A tap skips ahead. LogoImage applies one colour to a group of images.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LogoImage
{
    [SerializeField]
    private Image[] logoImages;

    public void SetColor(Color c)
    {
        foreach (Image logoImage in logoImages)
        {
            logoImage.color = c;
        }
    }
}

public class IntroLogoController : MonoBehaviour
{
    [SerializeField]
    private Image[] logoImages;

    [SerializeField]
    [Range(1, 10)]
    private float imageShowTime = 1f;

    [SerializeField]
    private AnimationCurve imageFadeCurve;

    [SerializeField]
    private string mainSceneName = "Main";

    private float timer;

    private int currentImageIndex;

    private AsyncOperation loadMainSceneAsync;

    private void Awake()
    {

    }

    private void Start()
    {
        // With activation off, the scene loads without replacing this one until Update sets the
        // flag true.
        loadMainSceneAsync = Application.LoadLevelAsync(mainSceneName);
        loadMainSceneAsync.allowSceneActivation = false;
    }

    /// <summary>
    /// A tap skips the current logo by pushing the timer past the show time. Read each frame, as
    /// the tap is.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            timer = imageShowTime + Time.deltaTime;
        }
        else
        {
            timer += Time.deltaTime;
        }

        if (timer > imageShowTime)
        {
            timer = 0;

            // With three logos the index goes 0, 1, 2, and the next elapsed interval after index 2
            // allows activation.
            if (currentImageIndex < logoImages.Length - 1)
            {
                currentImageIndex++;
            }
            else
            {
                loadMainSceneAsync.allowSceneActivation = true;
            }
        }      
    }
}
