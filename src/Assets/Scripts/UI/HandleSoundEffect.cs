/*
 * Plays one-shot sound effects on this object's AudioSource when three MgrTBdata events fire, and
 * it listens only while the component is enabled.
 */
using UnityEngine;

public class HandleSoundEffect : MonoBehaviour {

    public AudioClip _acCountDown;
    public AudioClip _acBombCountDown;
    public AudioClip _acBombTransfer;
    public AudioClip _acBombBurst;

    AudioSource _audioSource;

    public void Awake()
    {
        // Awake runs before OnEnable, so the source is cached before any handler can be subscribed
        // and called.
        _audioSource = this.GetComponent<AudioSource>();
    }

    void Start () {

	}

    public void OnEnable()
    {
        // Each += here has a matching -= in OnDisable, so the singleton does not keep handlers of
        // a disabled object.
        MgrTBdata.Instance._actSCSetBomb += HandleSetBomb;
        MgrTBdata.Instance._actSCPlayerDie += HandlePlayerDie;
        MgrTBdata.Instance._actBombAlarm += HandleBombAlarm;
    }

    public void OnDisable()
    {
        MgrTBdata.Instance._actSCSetBomb -= HandleSetBomb;
        MgrTBdata.Instance._actSCPlayerDie -= HandlePlayerDie;
        MgrTBdata.Instance._actBombAlarm -= HandleBombAlarm;
    }
    

    private void HandleSetBomb(int obj)
    {
        _audioSource.PlayOneShot(_acBombTransfer);
    }

    private void HandlePlayerDie(int obj)
    {
        _audioSource.PlayOneShot(_acBombBurst);
    }

    private void HandleBombAlarm()
    {
        _audioSource.PlayOneShot(_acBombCountDown);
    }
}
