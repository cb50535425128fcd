/*
 * Runs the bomb-passing round on each client. It loads the bomb and explosion prefabs, subscribes
 * to MgrTBdata events for placing the bomb, a player's death and game over, and records which
 * player ID holds the bomb. Only the client whose PhotonView owns the holder checks distances,
 * every 0.2 seconds, and asks MgrMonoTB to pass the bomb to any player within 0.2 units. A death
 * spawns effects, hides the bomb and network-destroys the holder if it is local. Game over hides
 * the bomb and destroys every locally owned player. Each ID an event delivers must already be a
 * key in the static dictionary.
 */
using System.Collections.Generic;
using UnityEngine;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently woken manager wins.
    /// </summary>
    public static GameManager Instance;

    //玩家字典
    public static Dictionary<int, PlayerSingleData> PlayersDataDictionary = new Dictionary<int, PlayerSingleData>();

    //地雷对象
    public GameObject Bomb;
    GameObject BombPrefab;
    GameObject BombExPrefab;
    /// <summary>
    /// Indexed by PlayerID - 1, so player IDs map to slots 1 to 5.
    /// </summary>
    GameObject[] PlayerBombExPrefab;

    //获取小球间距离计时器
    float DetectInterval = 0.2f;
    /// <summary>
    /// Compared against Vector3.Distance in world units.
    /// </summary>
    float TransferDistance = 0.2f;
    float DetectTimer = 0f;

    /// <summary>
    /// 0 means no one holds the bomb, which makes Update return at once.
    /// </summary>
    int BombPlayerID = 0;

    //是不是房主
    public bool BHost = false;

    //瞄准点
    public static GameObject MouseTarget;
    public static EyeTargetMover etm;

    //游戏状态
    public GameState _gameState = GameState.Ready;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        InitAssets();

        _gameState = GameState.Ready;

        // Matched one-for-one by the removals in OnDisable.
        MgrTBdata.Instance._actSCSetBomb += InstantiateBomb;
        MgrTBdata.Instance._actSCPlayerDie += PlayerBomb;
        MgrTBdata.Instance._actSCGameOver += GameComplete;
    }




    void InitAssets()
    {
        BombPrefab = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", "Bomb");
        BombExPrefab = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", "BombEx");

        PlayerBombExPrefab = new GameObject[5];
        for(int i =0;i<PlayerBombExPrefab.Length;i++)
        {
            // Builds names Player1BombFx through Player5BombFx.
            string sName = "Player" + (i + 1).ToString() + "BombFx";
            PlayerBombExPrefab[i] = AssetBundles.AssetBundleManager.LoadAssetBundleSync("TransferBomb/mainprefab", sName);
        }

    }

    public void Start()
    {
        Time.fixedDeltaTime = 0.02f;
        Time.maximumDeltaTime = 0.3333333f;
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        DetectTimer += Time.deltaTime;
        //只有当前处在持有炸弹状态的玩家进行控制逻辑
        if (BombPlayerID == 0 || PlayersDataDictionary[BombPlayerID].PlayerGameObject.GetComponent<PhotonView>().isMine == false)
        {
            return;
        }

        if (Bomb == null || Bomb.activeSelf == false)
        {
            return;
        }

        if (DetectTimer < DetectInterval)
        {
            return;
        }
        // Reset to zero rather than reduced, so time beyond 0.2 seconds is dropped.
        DetectTimer = 0f;
        foreach (var play in PlayersDataDictionary)
        {
            if (play.Key == BombPlayerID)
            {
                continue;
            }
            //开始计算当前玩家与其他玩家的距离,
            float Distance = Vector3.Distance(PlayersDataDictionary[BombPlayerID].PlayerGameObject.transform.position, PlayersDataDictionary[play.Key].PlayerGameObject.transform.position);
            // Example: players 0.15 apart pass the check and trigger a transfer, 0.25 apart do
            // not. Every close player found in one pass gets its own transfer call.
            if (Distance > TransferDistance)
            {
                continue;
            }

            //距离足够近时开始转移炸弹
            MgrMonoTB.Instance.TransferBombToOther(play.Key);
        }
    }

    
    private void OnDisable()
    {
        MgrTBdata.Instance._actSCSetBomb -= InstantiateBomb;
        MgrTBdata.Instance._actSCPlayerDie -= PlayerBomb;
        MgrTBdata.Instance._actSCGameOver -= GameComplete;
    }
    #region 消息处理
    void InstantiateBomb(int PlayerID)
    {
        //实例化一个炸弹对象
        if(Bomb != null)
        {
            // Reuses the hidden bomb from an earlier round instead of creating a second one.
            Bomb.SetActive(true);
            PlayerSingleData ps = PlayersDataDictionary[PlayerID];
           
            Bomb.transform.SetParent(ps.PlayerBombPositionTransform);
            Bomb.transform.localPosition = Vector3.zero;
            Bomb.transform.localRotation = Quaternion.identity;

        }
        else
        {
            Bomb = Instantiate(BombPrefab);
            PlayerSingleData ps = PlayersDataDictionary[PlayerID];

            Bomb.transform.SetParent(ps.PlayerBombPositionTransform);
            Bomb.transform.localPosition = Vector3.zero;
            Bomb.transform.localRotation = Quaternion.identity;
        }
        // Setting the holder re-enables the distance checks in Update.
        BombPlayerID = PlayerID;
    }

    /// <summary>
    /// Relies on Bomb existing, so a set-bomb event must have arrived first.
    /// </summary>
    void PlayerBomb(int PlayerID)
    {
        //炸弹爆炸特效
        GameObject goBombEX = Instantiate(BombExPrefab);
        goBombEX.transform.position = Bomb.transform.position;
        goBombEX.AddComponent<DestroySelf>().DestroyTime = 3;

        //释放炸弹位置
        Bomb.transform.SetParent(null);
        Bomb.SetActive(false);

        PlayerSingleData ps = PlayersDataDictionary[PlayerID];
        GameObject goPlayerSelf = ps.PlayerGameObject;

        // Player ID 1 uses slot 0; an ID outside 1 to 5 throws.
        GameObject goPlayerBombExplosion = Instantiate(PlayerBombExPrefab[PlayerID - 1]);
        goPlayerBombExplosion.transform.position = goPlayerSelf.transform.position + new Vector3(0, 0.05f, 0);
        goPlayerBombExplosion.AddComponent<DestroySelf>().DestroyTime = 3;


        //删除爆掉的玩家
        if (goPlayerSelf.GetComponent<PhotonView>().isMine == true)
        {
            // Only the owner calls PhotonNetwork.Destroy on its own player.
            PhotonNetwork.Destroy(goPlayerSelf);
            if (MouseTarget != null)
            {
                // The aim target and its mover are removed only when MouseTarget is still set.
                Destroy(MouseTarget);

                if(etm != null)
                {
                    Destroy(etm);
                }
            }
        }
        // Clears the holder so no transfers run until the next set-bomb event.
        BombPlayerID = 0;
    }

    void GameComplete()
    {
        if(Bomb!=null)
        {
            Bomb.SetActive(false);
        }

        if(MouseTarget != null)
        {
            Destroy(MouseTarget);
            if (etm != null)
            {
                Destroy(etm);
            }
        }

        // Locally owned IDs are gathered first and destroyed in a second loop, so no destroy call
        // runs while the dictionary is being enumerated.
        List<int> DeletePlayerID = new List<int>();
        foreach (var player in PlayersDataDictionary)
        {
            GameObject goSelfPlayer = player.Value.PlayerGameObject;
            if(goSelfPlayer.GetComponent<PhotonView>().isMine == true)
            {
                DeletePlayerID.Add(player.Key);
            }
        }

        for(int i =0;i< DeletePlayerID.Count;i++)
        {
            GameObject goSelfPlayer = PlayersDataDictionary[DeletePlayerID[i]].PlayerGameObject;
            PhotonNetwork.Destroy(goSelfPlayer);
        }

    }
    #endregion
}
