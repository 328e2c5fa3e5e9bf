using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Класс привязан к главному игроку.
/// Обработчик рендеринга игрока при щите
/// Обработчик "Shield Shader" (смотри Git).
/// </summary>
public class PlayerRebornControls : MonoBehaviour
{
    [SerializeField]
    private SkinnedMeshRenderer objectRenderer;
    
    // Renderer по щиту.
    [SerializeField]
    private Renderer forceFieldRenderer;

    // Timer при FixedUpdate 1 сек.
    private float timer;

    // Тень игрока.
    [SerializeField]
    private GameObject shadowObject;

    // Определяем, можно ли переключить рендеринг в текущий момент.
    private bool allowToggleRenderer { get { return Time.time >= nextToggleRendererEvent; } }
    private float nextToggleRendererEvent;

    // Разрешенное TimeSpan
    [SerializeField]
    [Range(0.01f, 1.0f)]
    private float toggleTime = 0.1f;

    void OnEnable()
    {
        // The shadow is shown only during gameplay.
        if (GameManager.instance.state == GameState.GameState) {
            shadowObject.SetActive(true);
        } else if(shadowObject.activeSelf){
            shadowObject.SetActive(false);
        }

        GameManager.OnGameStateChangeEvent.AddListener(EventChangeHandler);
    }

    void OnDisable()
    {
        GameManager.OnGameStateChangeEvent.RemoveListener(EventChangeHandler);
    }

    private void EventChangeHandler(GameState from, GameState to)
    {
    }

	void Awake ()
    {
        objectRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        forceFieldRenderer.enabled = false;
    }

    // Для самого щита.
    private float scale = 1f;

    [SerializeField]
    private AnimationCurve shieldScale = new AnimationCurve();

    void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        // Resets about once a second; timer also feeds the shield scale curve, so the curve is
        // sampled over the range 0 to 1.
        if (timer >= 1f) {
            timer = 0;
            CustomUpdate();
        }

        // Эффект миганцания игрока при конечной анимации щита.
        if (GameManager.instance.state == GameState.GameState && GameController.instance.constantShield) {
            if (allowToggleRenderer) {
                // Blinks the body every toggleTime seconds while constantShield is on.
                objectRenderer.enabled = !objectRenderer.enabled;
                nextToggleRendererEvent = Time.time + toggleTime;
            }
        }
        else if(GameManager.instance.state == GameState.GameState && !objectRenderer.enabled){
            objectRenderer.enabled = true;
        }

        // Проверки состояний и рендера для щитка.
        if (GameManager.instance.state == GameState.GameState && GameController.instance.shield) {
            // Если время превышает определенный порог - рендерим щит даже с конечной анимацией.
            if (!forceFieldRenderer.enabled && GameController.instance.t_shield.GetTime() >= (GameController.instance.t_shield.maxTime * 0.15f)) {
                forceFieldRenderer.enabled = true;
            }
            // Иначе
            else {
                scale = shieldScale.Evaluate(timer) * 3;
                if(GameController.instance.t_shield.GetTime() < (GameController.instance.t_shield.maxTime * 0.15f) && allowToggleRenderer) {
                    forceFieldRenderer.enabled = !forceFieldRenderer.enabled;
                    // Shares nextToggleRendererEvent with the body blink, so both blink on the
                    // same schedule.
                    nextToggleRendererEvent = Time.time + 0.1f;
                }
                forceFieldRenderer.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else if (GameManager.instance.state == GameState.GameState && forceFieldRenderer.enabled) {
            forceFieldRenderer.enabled = false;
        }
    }

    void CustomUpdate()
    {
    }

}
