/*
 * Sets up the game scene. It fixes Unity's time settings, loads the sound-effect, ground and
 * per-seat marker prefabs from an asset bundle, adds GameManager and MgrMonoTB in Start, and
 * checks host status once a second. On the game-start event it chooses the local seat's player
 * entry and marker. It then adds a CharacterInstantiation for spawning and attaches an
 * EyeTargetMover that moves the marker. SpawnCharacter places each spawned character at
 * _goPosInit.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInitial : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> AllLoadedGameObjects;

    private GameObject[] _players = null;
    private GameObject[] _mouseTargets = null;
    private GameObject _ground;
    private GameObject _groundThick;

    public GameObject _goPosInit;
    GameObject _goSoundEffect;
    int nSeatNum;
    int playerID;
    /// <summary>
    /// Seconds between host checks in Update.
    /// </summary>
    private float _fFixedTime = 1f;
    private float _fCurTime = 0f;

    private void Awake()
    {
        Time.fixedDeltaTime = 0.02f;
        Time.maximumDeltaTime = 0.3333333f;
        Time.timeScale = 1f;
        InitPrefabs();
    }

    public void Update()
    {
        _fCurTime += Time.deltaTime;

        // Time adds up across frames. At one second the check runs and the counter goes back to
        // zero, dropping any overshoot: 1.02 s runs the check and the next interval starts from 0.
        if (_fCurTime >= _fFixedTime)
        {
            CheckRoomState();

            _fCurTime = 0f;
        }
    }

    void CheckRoomState()
    {
        NcyProtocol.NcyUserInfo uInfo = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSelfUserInfo();
        string userID = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetRoomHoster();
        if (uInfo.UserId == userID)
        {
            // The change-to-host event fires only on the step from non-host to host, because BHost
            // is set to true right after it. Later checks while still host raise nothing.
            if(!GameManager.Instance.BHost)
            {
                MgrTBdata.Instance.InvokeCCChangeToRoomHost();
            }
            GameManager.Instance.BHost = true;
        }
        else
        {
            GameManager.Instance.BHost = false;
        }
    }

    void InitPrefabs()
    {
        _goSoundEffect = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", "HandleSoundEffect");
        _goSoundEffect = Instantiate(_goSoundEffect);
        _goSoundEffect.transform.SetParent(this.transform, false);
    }

    void Start()
    {
        InitAssets();

        // _ground and _groundThick are filled by InitAssets just above, so that call must come
        // first.
        GameObject ground = Instantiate(_ground);
        GameObject groundThick = Instantiate(_groundThick);

        ground.transform.SetParent(this.transform, false);
        groundThick.transform.SetParent(this.transform, false);

        AllLoadedGameObjects.Add(ground);
        AllLoadedGameObjects.Add(groundThick);

        this.gameObject.AddComponent<GameManager>();
        this.gameObject.AddComponent<MgrMonoTB>();

        nSeatNum = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSeatNumber();
        playerID = PhotonNetwork.player.ID;

        ExitGames.Photon.DemoPunVoice.CharacterInstantiation.CharacterInstantiated += SpawnCharacter;
        MgrTBdata.Instance._actSCGameStart += StartGameToBornPlayer;

        Time.fixedDeltaTime = 0.02f;
        Time.maximumDeltaTime = 0.3333333f;
        Time.timeScale = 1f;
    }

    void InitAssets(){
        Debug.Log("Release");
        _ground = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", "Ground");
        _groundThick = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", "GroundThick");

        // Five markers are loaded by names numbered 1 to 5 and stored at indexes 0 to 4, the seat
        // numbers used in StartGameToBornPlayer.
        _mouseTargets = new GameObject[5];
        for (int i = 0; i < _mouseTargets.Length; i++)
        {
            string path = string.Format("GuangZhu{0}", i + 1);
            _mouseTargets[i] = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", path);
        }

        _players = new GameObject[5];

        for (int i = 0; i < _players.Length; i++)
        {
            // Each entry is an inactive empty GameObject. Only its name, set below to a bundle
            // path, tells the five apart.
            _players[i] = new GameObject();
            _players[i].SetActive(false);
        }

        _players[0].name = "TransferBomb/mainprefab/Player1";
        _players[1].name = "TransferBomb/mainprefab/Player2";
        _players[2].name = "TransferBomb/mainprefab/Player3";
        _players[3].name = "TransferBomb/mainprefab/Player4";
        _players[4].name = "TransferBomb/mainprefab/Player5";

    }

    public void OnEnable()
    {
    }

    void HandleCustomRoomChanged(object sender, System.EventArgs e, ref bool intercept)
    {
        Debug.Log("当房间信息改变时 触发该函数.");
    }


    private void OnDisable()
    {
        ExitGames.Photon.DemoPunVoice.CharacterInstantiation.CharacterInstantiated -= SpawnCharacter;
        MgrTBdata.Instance._actSCGameStart -= StartGameToBornPlayer;
    }

    void SpawnCharacter(GameObject go)
    {
        // playerID is read from PhotonNetwork.player.ID in Start and read again at game start.
        go.GetComponent<PlayerNetWork>().PlayerID = playerID;
        go.transform.SetParent(this.gameObject.transform, false);
        go.transform.position = _goPosInit.transform.position;
    }

    void StartGameToBornPlayer( List<int> obj)
    {
        GameManager.Instance._gameState = GameState.Gaming;
        nSeatNum = NcySocialRoomSDK.NcySocialRoomApi.Instance.GetSeatNumber();
        playerID = PhotonNetwork.player.ID;

        ExitGames.Photon.DemoPunVoice.CharacterInstantiation cha = this.gameObject.AddComponent<ExitGames.Photon.DemoPunVoice.CharacterInstantiation>();
        cha.PrefabsToInstantiate = new GameObject[1];
        // The seat number indexes both five-entry arrays, so it must be 0 to 4. For example, seat
        // 2 uses Player3 and the third marker.
        cha.PrefabsToInstantiate[0] = _players[nSeatNum];

        GameObject go = Instantiate(_mouseTargets[nSeatNum]);
        go.transform.position = _goPosInit.transform.position;
        AllLoadedGameObjects.Add(go);
        GameManager.MouseTarget = go;
        go.AddComponent<GuangZhuActionEffect>();

        EyeTargetMover etm = this.gameObject.AddComponent<EyeTargetMover>();
        etm.target = go.transform;
        // The mover's raycast hits only the Ground layer when it places the marker.
        etm.mask = LayerMask.GetMask("Ground");
        GameManager.etm = etm;
    }
}
