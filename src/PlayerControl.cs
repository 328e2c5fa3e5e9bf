using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Перешел на классическое приложение Input.
/// 
/// В Unity можно:
/// Input.mousePosition - нажатие на экран. (x, y)
/// Input.anyKeyDown - разрешает любую кнопку.
/// Input.GetKeyDown(KeyCode.A) - разрешает определенную кнопку.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Forece jump (for physics)
    /// </summary>
    private float _forceJump;

    /// <summary>
    /// Current line of Rabbit (left, mid or right)
    /// </summary>
    [SerializeField] private Line _currentLine;

    /// <summary>
    /// All offset plus current line
    /// </summary>
    public float _offsetX = 2f;

    /// <summary>
    /// Rigidbody of player(main physics component)
    /// </summary>
    private Rigidbody _rb;

    /// <summary>
    /// Animator for Rabbit(Find it in 'AnimatorCharacter.controller')
    /// </summary>
    private Animator _anim;

    // Allow direction of touch for gestures.
    private Vector2 direction;

    // Позволять перемещать персонажа между полосками при смене события или нет?
    public static bool allowSideMovement = true;

    // Rigidbody objet по прохождении уровня.
    public Rigidbody getRigidBody {
        get { return _rb; }
    }

    // Определяет, что после события прыжка в сцене есть задержка для следующего прыжка на 0.5 секунд.
    private float nextJumpEventTime = 0f;

    // Разрешение прыгать.
    private bool canJump {
        get { return Time.time >= nextJumpEventTime; }
    }

    // Определяет, что после события слайдинга в сцене есть задержка для следующего слайдинг на 0.5 секунд.
    private float nextSlideEventTime = 0f;

    // Разрешение на слайдинг.
    private bool canSlide {
        get { return Time.time >= nextSlideEventTime; }
    }

    // Текущая позиция главного игрока (по X).
    private float currentPositionX;

    // Целевая позиция за линию (по X).
    private float targetPositionX;

    // Маска для нахождения платформ для определения поверхности последней.
    public LayerMask rayLayerMask = new LayerMask();

    // Флаг на переключение жестов сенсорного ввода.
    private bool touchToggle = false;

    // Позиция земли.
    private Vector3 groundPosition = new Vector3();

    // Смещение позиции.
    public Vector3 getGroundPosition{
        get { return groundPosition; }
    }

    private AudioClip slide1Clip;

    private AudioClip getSlide1Clip {
        get {
            if (!slide1Clip) {
                slide1Clip = Resources.Load("Sounds/Slide1", typeof(AudioClip)) as AudioClip;
            }
            return slide1Clip;
        }
    }

    private AudioClip slide2Clip;

    private AudioClip getSlide2Clip
    {
        get {
            if (!slide2Clip) {
                slide2Clip = Resources.Load("Sounds/Slide2", typeof(AudioClip)) as AudioClip;
            }
            return slide2Clip;
        }
    }

    private AudioClip jumpClip;

    private AudioClip getJumpClip
    {
        get {
            if (!jumpClip) {
                jumpClip = Resources.Load("Sounds/JumpUp", typeof(AudioClip)) as AudioClip;
            }
            return jumpClip;
        }
    }

    private AudioClip changeLineClip;

    private AudioClip getChangeLineClip
    {
        get{
            if(!changeLineClip) {
                changeLineClip = Resources.Load("Sounds/ChangeLine", typeof(AudioClip)) as AudioClip;
            }
            return changeLineClip;
        }
    }

    // Для определения даблтапа.
    private float lastTapTime;

    private bool doubleTapTrigger;

    private Touch touch;

    private float touchDuration;

    private AudioSource source;

    public AudioSource getAudioSource
    {
        get {
            if (!source) {
                source = GetComponent<AudioSource>();
            }
            return source;
        }
    }

    private ParticleSystem slideParticleSystem;
    public ParticleSystem getSlideParticleSystem
    {
        get {
            if (!slideParticleSystem) {
                slideParticleSystem = GetComponentInChildren<ParticleSystem>();
            }
            return slideParticleSystem;
        }
    }
    #endregion

#region MonoBehaviour

	void Start ()
    {
        // 0.678 - стандартный размер модели в сцене.
        transform.localScale = Vector3.one * 0.85f;
        _rb = GetComponent<Rigidbody>();
        _anim = GetComponent<Animator>();
        _currentLine = Line.mid;
        _anim.applyRootMotion = false;
        _anim.Play("Run", 0, 0f);
        _forceJump = 215f;
		// The light mass decides how high the fixed 215 jump force lifts the body.
		_rb.mass = 0.27f;

		// Continuous detection keeps the fast-moving body from passing through thin colliders
		// between steps.
		_rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
    }

    void OnGUI()
    {
    }
	
	void Update ()
    {
        // Навигация не доступна при следующих параметрах.
        if (GameManager.instance.GameOver || GameManager.instance.state != GameState.GameState) {
            return;
        }

        #region Double Click

        // Определение Double Click в PC режиме.
        if (Application.isEditor) {
            if(Input.GetMouseButtonDown(0)) {
                // Two clicks within 0.3 s count as a double tap; the shield is turned on only if
                // it is not already active.
                if(Time.time - lastTapTime <= 0.3f) {
                    if(!GameController.instance.shield) {
                        GameController.instance.ActiveShield();
                    }
                    doubleTapTrigger = true;
                    Debug.Log("Double Tap");
                }
                lastTapTime = Time.time;
            }
            if (doubleTapTrigger) {
                doubleTapTrigger = false;
            }
        }
        #endregion

#region Touch Controls

            // Проверяем первым делом есть ли касание
        if (Input.touchCount > 0) {
            // Когда оно есть, таймер складывается (в секундах).
            touchDuration += Time.deltaTime;

            touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Began:

                    // Устанавливаем флаг на то, что для записи нового жеста, мы должны использовать .Moved.
                    touchToggle = true;

                    break;

                case TouchPhase.Moved:

                    // Определяем тип жеста.
                    //https://forum.unity3d.com/threads/determine-swipe-direction.361479/

                    // Если горизонтальный жест сильнее вертикального, определяем его.
                    if (Mathf.Abs(touch.deltaPosition.x) > Mathf.Abs(touch.deltaPosition.y)) {
                        // Если больше 0 - перемещение вправо.
                        if (touch.deltaPosition.x > 0.01f) {
                            direction.x = 1f;
                            direction.y = 0f;
                        }
                        // Если меньше - перемещение влево.
                        else {
                            direction.x = -1f;
                            direction.y = 0f;
                        }
                    }

                    // Вертикальный жест сильнее горизонтального - определяем его.
                    else if (Mathf.Abs(touch.deltaPosition.x) < Mathf.Abs(touch.deltaPosition.y)) {
                        // Если больше 0 - перемещение вверх.
                        if (touch.deltaPosition.y > 0.01f) {
                            direction.x = 0f;
                            direction.y = 1f;
                        }
                        // Если меньше - перемещение вниз.
                        else {
                            direction.x = 0f;
                            direction.y = -1f;
                        }
                    }

                    // touchToggle limits each touch to one action, so a long swipe does not repeat
                    // Left or Right every frame.
                    if (touchToggle) {
                        // Выполняем только один раз по окончанию в определенной позиции.
                        if (direction == -Vector2.right) {
                            Left();
                            touchToggle = false;
                        }
                        if (direction == Vector2.right) {
                            Right();
                            touchToggle = false;
                        }
                        // Jump and slide also need their 0.5 s cooldown; if it is still running
                        // the toggle stays set, so the same swipe can fire once the cooldown ends.
                        if (direction == Vector2.up && canJump) {
                            Jump();
                            touchToggle = false;
                        }
                        if (direction == -Vector2.up && canSlide) {
                            Slide();
                            touchToggle = false;
                        }
                    }

                    break;

                case TouchPhase.Ended:

                    // С помощью подсчета времени определяется количество нажатий при жесте.
                    if (touchDuration < 0.2f) {
                        // Only touches shorter than 0.2 s count as taps.
                        StartCoroutine("singleOrDouble");
                    }

                    break;
            }

        }
        // Cleared once no finger is down, so a held touch keeps counting.
        else {
            touchDuration = 0f;
        }

        #endregion

	}

    IEnumerator singleOrDouble()
    {
        yield return new WaitForSeconds(0.3f);

        // Reads the last touch recorded by Update 0.3 s later; tapCount 2 there means a double tap
        // and turns on the shield.
        if (touch.tapCount == 1) {
            Debug.Log("Single");
        }
        else if (touch.tapCount == 2) {
            // this coroutine has been called twice. We should stop the next one here otherwise we get two double tap
            StopCoroutine("singleOrDouble");
            if(!GameController.instance.shield) {
                    GameController.instance.ActiveShield();
            }
            Debug.Log("Double Tap");
        }
    }

    /// <summary>
    /// Method for Slide
    /// </summary>
    void Slide()
    {
        getSlideParticleSystem.Play();

        // Random для разных звуков при слайде.
        float roll = UnityEngine.Random.Range(0f, 100f);
        // A roll of 50 or more plays Slide1 and animation Down1; a lower roll plays Slide2 and
        // Down0.
        bool lowRoll = roll < 50;

        getAudioSource.pitch = 1f;
        getAudioSource.PlayOneShot(lowRoll ? getSlide2Clip : getSlide1Clip, 0.35f);

        _anim.CrossFade("Down" + (lowRoll ? "0" : "1"), 0.1f, 0, 0f);
        // Sets the 0.5 s wait that canSlide checks before the next slide.
        nextSlideEventTime = Time.time + 0.5f;
    }

    /// <summary>
    /// Method for Jump
    /// </summary>
    void Jump()
    {
        if (!allowSideMovement) {
            return;
        }

		// A one-time force applied in Update rather than FixedUpdate; the jump height depends on
		// mass and on this value.
		_rb.AddForce(new Vector3(0, _forceJump, 0));
        getAudioSource.pitch = 1f;
        getAudioSource.PlayOneShot(getJumpClip, 0.35f);
        _anim.CrossFade("Jump", 0.1f, 0, 0f);
        nextJumpEventTime = Time.time + 0.5f;
    }

    /// <summary>
    /// Method for Right offset(plus or transform.position.x)
    /// </summary>
    void Right()
    {
        if (!allowSideMovement) {
            return;
        }

        if (_currentLine != Line.right) {
            getAudioSource.pitch = 1f;
            getAudioSource.PlayOneShot(getChangeLineClip, 0.35f);
            // Smooth mode changes only the target X, and FixedUpdate slides the runner there.
            SwitchLine(1, true);
            _anim.CrossFade("Right", 0.1f, 0, 0f);
        }
    }

    /// <summary>
    /// Method for Left offset(minus or transform.position.x)
    /// </summary>
    void Left()
    {
        if (!allowSideMovement) {
            return;
        }

        if (_currentLine != Line.left) {
            getAudioSource.pitch = 1f;
            getAudioSource.PlayOneShot(getChangeLineClip, 0.35f);
            SwitchLine(-1, true);
            _anim.CrossFade("Left", 0.1f, 0, 0f);
        }
    }

    /// <summary>
    /// For Rigidbody, because physics are in FixedUpdate
    /// </summary>
    void FixedUpdate()
    {
        // Навигация не доступна при следующих параметрах.
        if (GameManager.instance.GameOver || GameManager.instance.state != GameState.GameState) {
            return;
        }

        // Увеличиваем дистанцию
        GameController.instance.UpdateDistance(GameController.instance.speed * Time.fixedDeltaTime);
        // Главный игрок идет дальше по вертикали. Данное действия выполняется в контроллере управления игрока.
        _rb.velocity = new Vector3(0, _rb.velocity.y, GameController.instance.speed);

        // Передвижение по X.
        currentPositionX = Mathf.MoveTowards(currentPositionX, targetPositionX, Time.fixedDeltaTime * 20f);

        // Делаю так, чтобы указывалась корректная позиция, иначе будет огромных лаг красули при переключении полосок.
        transform.position = new Vector3(currentPositionX, transform.position.y, transform.position.z);
    }
#endregion

    /// <summary>
    /// Методик смены полоски Прыгуна (Rabbit)
    /// </summary>
    public void SwitchLine(int __direction, bool smooth)
    {
        // Навигация не доступна при следующих параметрах.
        if (GameManager.instance.GameOver || GameManager.instance.state != GameState.GameState) {
            return;
        }

        // Если направление < 0 - идем влево
        #region Direction < 0
        if (__direction < 0) {
            // Already on the left lane; a further move left does nothing.
            if (_currentLine == Line.left) {
                // Во время проверки в Update()
            }
            // Если мы стоим на середине - едем на левую
            if (_currentLine == Line.mid) {
                // Если передвижение быстрое...
                targetPositionX -= _offsetX;
                // Non-smooth mode puts the runner in the new lane at once. Only moves to the left
                // have this branch.
                if (!smooth) {
                    currentPositionX = targetPositionX;
                    transform.position = new Vector3(currentPositionX, transform.position.y, transform.position.z);
                }

                _currentLine = Line.left;
            }
                // Если мы стоим на правую - едем на середину
            else if (_currentLine == Line.right) {
                targetPositionX -= _offsetX;
                if (!smooth) {
                    currentPositionX = targetPositionX;
                    transform.position = new Vector3(currentPositionX, transform.position.y, transform.position.z);
                }

                _currentLine = Line.mid;
            }
        }
        #endregion

        // Если направление > 0 - идем вправо
        #region Direction > 0
        else if (__direction > 0) {
            // Moves to the right always change only the target, whatever the smooth flag says.
            if (_currentLine == Line.left) {
                targetPositionX += _offsetX;
                _currentLine = Line.mid;
            }
            else if (_currentLine == Line.mid) {
                targetPositionX += _offsetX;
                _currentLine = Line.right;
            }
            else if (_currentLine == Line.right) {
                // Во время проверки в Update()
            }
        }
        #endregion
    }

    /// <summary>
    /// Enumerator for currentline of Rabbit
    /// </summary>
    enum Line
    {
        /// <summary>
        /// Order is left, mid, right; switching moves at most one step, so X stays within one lane
        /// width of the start on either side.
        /// </summary>
        left,
        mid,
        right
    }
}
