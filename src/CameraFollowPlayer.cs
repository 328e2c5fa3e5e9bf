using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Простой скрипт переключения между состоянием в игре и меню.
/// </summary>
public class CameraFollowPlayer : MonoBehaviour
{
    // Можно переместить камеру без смещения по оси Y (так как добавил скроллинг фона).
    private Vector3 defaultPos;

    public PlayerControl player;

    // Перемещение башни Эйфеля.
    public Transform fogPivot;

    // Перемещенеи неба.
    public uvScroll backGroundPlane;

    private Vector3 targetPosition;
    private Camera camera;

    // Перемещаем камеру для захвата экрана (при игровом контроне поворачиваем объект, а не камеру)
    public Vector3 screenshotPos = new Vector3(0, 1.9f, -2.75f);

    // Кастомизация персонажа.
    public Vector3 customizePos = new Vector3(0, 1.9f, -2.75f);

    // In Game
    public float yPositionInGame = 3.2f;

    // In Menu
    public float yPositionInMenu = 1.3f;

    public float offset = 10f;

    public float factor = 0.5f;

    // Смещение по оси Z башни Эйфеля и неба.
    public float fogOffset = 50f;

    public Camera getCamera {
        get {
            if (!camera) {
                camera = GetComponent<Camera>();
            }
            return camera;
        }
    }

    void OnEnable()
    {
        GameManager.OnGameStateChangeEvent.AddListener(OnGameStateChanged);
    }

    void OnDisable()
    {
        GameManager.OnGameStateChangeEvent.RemoveListener(OnGameStateChanged);
    }

    private void OnGameStateChanged(GameState fromState, GameState toState)
    {
        // Back in the menu the run is over, so the camera stops following the runner and the moves
        // below can reach their targets.
        if (toState == GameState.LaunchState) {
            player = null;
        }

        // Перемещаем камеру в интерфейс.
        if (fromState == GameState.CustomizationCharacterState || (fromState == GameState.ShoppingState && toState == GameState.LaunchState)) {
            // Returning from customization, or from the shop to the menu, moves the camera back to
            // the menu position recorded in Start. A move still under way is stopped first.
            StopAllCoroutines();
            StartCoroutine(CameraPos(defaultPos));
        }

        // Перемещаем камеру для экрана кастомизации персонажа.
        if (toState == GameState.CustomizationCharacterState && fromState == GameState.LaunchState) {
            StopAllCoroutines();
            StartCoroutine(CameraPos(customizePos));
        }
    }

    private IEnumerator CameraFocus(float targetFOV)
    {
        // Exact equality ends the loop because MoveTowards lands on the target instead of
        // overshooting it.
        while (getCamera.fieldOfView != targetFOV) {
            getCamera.fieldOfView = Mathf.MoveTowards(getCamera.fieldOfView, targetFOV, 3.0f);
            yield return null;
        }
    }

    IEnumerator CameraPos(Vector3 targetPOS)
    {
        // С задержкой перемещаем камеру в положение интерфейса.
        while (transform.position != targetPOS) {
            // Steps of 3 units per frame, so the speed depends on the frame rate rather than on
            // time.
            transform.position = Vector3.MoveTowards(transform.position, targetPOS, 3.0f);
            yield return null;
        }
    }

    void Start ()
    {
        transform.position = new Vector3(transform.position.x, yPositionInMenu, transform.position.z);
        // Recorded after forcing the menu height, so every return to the menu comes back to
        // yPositionInMenu.
        defaultPos = transform.position;
    }
	
	
	void Update ()
    {
    }

    // Отключаем следование за игроком на экране кастомизации персонажа.
    public void SetScreenshotMode(bool value) {
        transform.position = value ? screenshotPos : defaultPos;
    }

    void LateUpdate()
    {
        // Следующий участок кода позволяет перемещаться за объектом.
        var targetPos = transform.position;

        // While a run is followed, this overrides every position set by CameraPos or
        // SetScreenshotMode on the same frame.
        if (player) {
            // Ограничить относительное движение по X 70%
            targetPos = new Vector3(player.transform.position.x * 0.7f, player.transform.position.y + yPositionInGame,
                player.transform.position.z - offset);
        }

        transform.position = targetPos;

        // Фоновые объекты
        if (fogPivot) {
            // Background props stay fogOffset ahead of the camera, so they never come closer
            // however far the runner goes.
            fogPivot.position = transform.position + Vector3.forward * fogOffset;
        }

    }

    void FixedUpdate()
    {
        // Скроллинг неба в процессе движения игрока.
        if (backGroundPlane) {
            // The normalized velocity's square magnitude is 1 while moving and 0 when stopped, so
            // the sky scrolls at a fixed rate or not at all.
            float magnitude = player ? player.getRigidBody.velocity.normalized.sqrMagnitude : 0;
            backGroundPlane.SetSpeedMul(magnitude);
        }
    }

}
