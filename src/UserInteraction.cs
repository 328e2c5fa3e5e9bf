using UnityEngine;
/// <summary>
/// Makes sure GetComponent in getAudioSource finds a source on this object.
/// </summary>
[RequireComponent( typeof( AudioSource ) )]
public class UserInteraction : MonoBehaviour
{

    public Transform hips;

    AudioClip starCollectClip, keyCollectClip, magnetCollectClip, shieldCollectClip, kickClip;
    AudioSource source;
    private float coinPitch = 0.5f;
    float lastPickUpCoinTime;
    GameObject lastTriggeredObject;
    #region Audio Clip Get Setter Methods
    /// <summary>
    /// Each clip is loaded from Resources on first use and cached. Unity's bool check also reloads
    /// it if the cached clip was destroyed.
    /// </summary>
    AudioClip getStarCollectClip
    {
        get
        {
            if ( !starCollectClip )
            {
                starCollectClip = Resources.Load( "Sounds/Coin6" , typeof( AudioClip ) ) as AudioClip;
            }
            return starCollectClip;
        }
    }
    /// <summary>
    /// Key, magnet and shield load the same clip but cache it in separate fields.
    /// </summary>
    AudioClip getKeyCollectClip
    {
        get
        {
            if ( !keyCollectClip )
            {
                keyCollectClip = Resources.Load( "Sounds/TakeShield" , typeof( AudioClip ) ) as AudioClip;
            }
            return keyCollectClip;
        }
    }
    AudioClip getMagnetCollectClip
    {
        get
        {
            if ( !magnetCollectClip )
            {
                magnetCollectClip = Resources.Load( "Sounds/TakeShield" , typeof( AudioClip ) ) as AudioClip;
            }
            return magnetCollectClip;
        }
    }
    AudioClip getShieldCollectClip
    {
        get
        {
            if ( !shieldCollectClip )
            {
                shieldCollectClip = Resources.Load( "Sounds/TakeShield" , typeof( AudioClip ) ) as AudioClip;
            }
            return shieldCollectClip;
        }
    }
    AudioClip getKickSound
    {
        get
        {
            if ( !kickClip )
            {
                kickClip = Resources.Load( "Sounds/Kick" , typeof( AudioClip ) ) as AudioClip;
            }
            return kickClip;
        }
    }
    #endregion
    #region Custom Methods.
    public AudioSource getAudioSource
    {
        get
        {
            if ( !source )
            {
                source = GetComponent<AudioSource>( );
            }
            return source;
        }
    }

    void Start( )
    {
        // Zero makes the source fully 2D, so pickup sounds keep the same volume wherever the
        // listener is.
        getAudioSource.spatialBlend = 0f;
    }
    public void PlayerKickSound( )
    {
        if ( !GameManager.instance.isSoundsEnabled )
            return;
        getAudioSource.PlayOneShot( getKickSound , 1.3f );
    }
    #endregion
    #region Unity Methods
    void OnTriggerEnter( Collider __col )
    {
        // Only the most recent object is remembered, so a repeat enter from it (for example before
        // the end-of-frame Destroy removes it) is skipped, while touching it again after another
        // object counts again.
        if (__col.gameObject == lastTriggeredObject)
        return;
        lastTriggeredObject = __col.gameObject;
            #region Trigger With Star To Increase Coins
            if ( __col.gameObject.CompareTag( "Star" ) )
            {
                // Only coins are refused after game over, and the object is still recorded as last
                // triggered.
                if ( GameManager.instance.GameOver )
                    return;
                GameController.instance.UpdateCoins( 1, true );
                Destroy( __col.gameObject );
                // A coin within 0.75 s of the previous one raises the pitch by 0.005, held between
                // 0.9 and 1.2. A slower pickup restarts at 0.9. Example: 60 quick coins give 0.9 +
                // 60 × 0.005 = 1.2, and later coins stay at 1.2.
                if (Time.time - lastPickUpCoinTime <= 0.75f){
                    coinPitch += 0.005f;
                    // The clamp also lifts the starting 0.5 to 0.9 when the first coin comes
                    // within 0.75 s of startup.
                    coinPitch = Mathf.Clamp(coinPitch, 0.9f, 1.2f);
                }
                else
                    coinPitch = 0.9f;
                lastPickUpCoinTime = Time.time;
                // Instantiate the star collector effect at the hips
                GameObject StarEffects = Instantiate( PlayerParticleControl.GetEffect( "CoinPickupEffect" ) , hips.position , Quaternion.identity );
                // Parent that effect with player
                StarEffects.transform.SetParent( hips );
                // The effect follows the hips while it plays and is removed after half a second.
                Destroy( StarEffects , 0.5f );
                // We need to chacke if sound is on or off
                // if off then return;
                if ( !GameManager.instance.isSoundsEnabled )
                    return;
                // Play Star Collector Sound
                getAudioSource.pitch = coinPitch;
                // Played quietly because coins are picked up often.
                getAudioSource.PlayOneShot( getStarCollectClip , 0.3f );
            }
            #endregion

            #region Trigger With Key To Increase Keys
            if ( __col.gameObject.CompareTag( "Key" ) )
            {
                // Increase KeyCount
                GameController.instance.UpdateKeys( 1 );
                // Destroy the key
                Destroy( __col.gameObject );
                Debug.Log( "I pickup Key!" );
                // We need to chacke if sound is on or off
                // if off then return;
                if ( !GameManager.instance.isSoundsEnabled )
                    return;
                // The pitch is set back from the coin streak value because the AudioSource keeps
                // whatever pitch was set last.
                getAudioSource.pitch = 1f;
                // Play Key Collector Sound
                getAudioSource.PlayOneShot( getKeyCollectClip , 1f );

            }
        #endregion

            #region Trigger With Case To Increase Cases
            if ( __col.gameObject.CompareTag( "Case" ) )
            {
                // Destroy the Case
                Destroy( __col.gameObject );
                // Increase CaseCount
                GameController.instance.UpdateCases( 1 );
                Debug.Log( "I pickup Case!" );
                // We need to chacke if sound is on or off
                // if off then return;
                if ( !GameManager.instance.isSoundsEnabled )
                    return;
                getAudioSource.pitch = 1f;
                // Play Case Collector Sound
                getAudioSource.PlayOneShot( getKeyCollectClip , 1f );

            }
            #endregion
            #region Trigger With Magnet To Make Magnet
            if ( __col.gameObject.CompareTag( "Magnet" ) )
            {
                // Destroy the Magnet
                Destroy( __col.gameObject );
                // Begin Timer for magnet time
                GameController.instance.t_magnet.Begin( GameController.instance.t_magnet.maxTime );
                Debug.Log( "I pickup Magnet!" );
                // We need to chacke if sound is on or off
                // if off then return;
                if ( !GameManager.instance.isSoundsEnabled )
                    return;
                getAudioSource.pitch = 1f;
                // Play Magnet Collector Sound
                getAudioSource.PlayOneShot( getMagnetCollectClip , 1f );

            }
            #endregion
            #region Trigger With Shield To Make Shield
            if ( __col.gameObject.CompareTag( "Shield" ) )
            {
                // Destroy the Shield
                Destroy( __col.gameObject );
                // Increase ShieldCount
                GameController.instance.UpdateShields( 1 );
                Debug.Log( "I pickup Shield" );
                // We need to chacke if sound is on or off
                // if off then return;
                if ( !GameManager.instance.isSoundsEnabled )
                    return;
                // Shields and modifiers share this raised pitch and the same clip.
                getAudioSource.pitch = 1.5f;
                // Play Shield Collector Sound
                getAudioSource.PlayOneShot( getShieldCollectClip , 1f );

            }
            #endregion
            #region Trigger With Modifier To Make Modifier

            if (__col.gameObject.CompareTag("Modifier"))
            {
                // Destroy the Modifier
                Destroy(__col.gameObject);
                // Set Modifier true
                GameController.instance.modifier = true;
                // Begin Timer for modifier time
                GameController.instance.t_modifier.Begin(GameController.instance.t_modifier.maxTime);
                // We need to chacke if sound is on or off
                // if off then return;
                if (!GameManager.instance.isSoundsEnabled)
                    return;
                getAudioSource.pitch = 1.5f;
                // Play Modifier Collector Sound
                getAudioSource.PlayOneShot(getShieldCollectClip, 1f);

            }
            #endregion
    }
    

    #endregion
}
