/*
 * Shows the start-game object only to the local user who is the room host, comparing the self user
 * ID with the hoster ID from NcySocialRoomApi. It hides the object when the selection phase
 * begins. It shows the object to the host again on game over, or on becoming host while the state
 * is Ready. It passes the game-start event on to MgrMonoTB.SendGameStart.
 */
using UnityEngine;

public class HandleStartGame : MonoBehaviour {

    public GameObject _goStartGame;
    AudioSource _audioSource;
    public void Awake()
    {
        // The object starts hidden, and every SetActive(true) in this class sits behind the host
        // check, so a user who never passes it never sees the object.
        _goStartGame.SetActive(false);
        _audioSource = this.GetComponent<AudioSource>();
    }

    public void Start()
    {
        var uInfo = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSelfUserInfo();
        string userID = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetRoomHoster();
        if (uInfo.UserId == userID)//房主
        {
            _goStartGame.SetActive(true);
        }
    }
    public void OnEnable()
    {
        var uInfo = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSelfUserInfo();
        string userID = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetRoomHoster();
        if (uInfo.UserId == userID)//房主
        {
            _goStartGame.SetActive(true);
        }
        MgrTBdata.Instance._actGameStart += HandleGameStart;
        MgrTBdata.Instance._actSCBeginSelect += HandleSCBeginSelect;
        MgrTBdata.Instance._actSCGameOver += HandleGameOver;
        MgrTBdata.Instance._actChangeToRoomHost += HandleChangeToRoomHost;
    }

    public void OnDisable()
    {
        MgrTBdata.Instance._actGameStart -= HandleGameStart;
        MgrTBdata.Instance._actSCBeginSelect -= HandleSCBeginSelect;
        MgrTBdata.Instance._actSCGameOver -= HandleGameOver;
        MgrTBdata.Instance._actChangeToRoomHost -= HandleChangeToRoomHost;
    }


    void HandleChangeToRoomHost()
    {
        // The object is shown only while the game is Ready, so a host change during play leaves it
        // hidden.
        if(GameManager.Instance._gameState == GameState.Ready)
        {
            var uInfo = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSelfUserInfo();
            string userID = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetRoomHoster();
            if (uInfo.UserId == userID)//房主
            {
                _goStartGame.SetActive(true);
            }
        }
    }
    void HandleGameOver()
    {
        // The state is set back to Ready first, so a later host change can also show the object
        // through HandleChangeToRoomHost.
        GameManager.Instance._gameState = GameState.Ready;
        var uInfo = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSelfUserInfo();
        string userID = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetRoomHoster();
        if (uInfo.UserId == userID)//房主
        {
            _goStartGame.SetActive(true);
        }
    }
    void HandleSCBeginSelect()
    {
        _goStartGame.SetActive(false);
    } 

    void HandleGameStart()
    {
        MgrMonoTB.Instance.SendGameStart();
    }										 
}
