// 例子: 代替 Unity 做它那一份 —— 场景、房间、用户注视并点击开始按钮, 然后一帧一帧地跑到游戏结束,
// 简短地打印屏幕上看得到的: 开始按钮、游戏状态、炸弹在谁身上、特效、声音 (♪)。
using System;
using System.Linq;
using NcySocialRoomSDK;
using UnityEngine;

public static class Example
{
    public static GameObject Button, Other;
    /// <summary>
    /// The last status line printed; Run prints a new one only when Screen() differs from it.
    /// </summary>
    static string screen;
    /// <summary>
    /// Counts frames across all Run calls. The printed time is frames × 0.02, so frame 75 shows
    /// 1.50s.
    /// </summary>
    static int frames;

    public static void Main()
    {
        Scene(true);
        Run(1.5f);
        Console.WriteLine("-- the user gazes at the start button and clicks");
        Click();
        Run(0.1f);
        while (GameManager.Instance._gameState == GameState.Gaming) Run(0.1f);
    }

    // Unity 载入的场景与房间: 本用户 u1 在 0 号座位 (Photon 玩家 1), 第二位玩家 2 的化身站在镜头注视之处
    public static void Scene(bool host)
    {
        NcySocialRoomApi.Instance.SelfUserInfo.UserId = "u1";
        NcySocialRoomApi.Instance.RoomHoster = host ? "u1" : "u2";
        NcySocialRoomApi.Instance.SeatNumber = 0;
        // Owned by Photon player 2, so its PhotonView does not belong to the local player.
        Other = PhotonNetwork.InstantiateFor(2, "TransferBomb/mainprefab/Player2", new Vector3(0, 0, 0.8f));

        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 1.6f, -1);
        // The direction (0, -1.6, 1.8) gives a pitch of about 41.6° downward and a yaw of 0.
        cam.transform.LookAt(Other.transform);

        new GameObject("GameInitial").AddComponent<GameInitial>()._goPosInit = new GameObject("PosInit");

        GameObject ui = new GameObject("StartUI");
        // The UI stays inactive while it is wired, so its components' Awake and OnEnable run only
        // at SetActive(true), after _tbButtonType and _goStartGame are set.
        ui.SetActive(false);
        Button = new GameObject("Object115");
        Button.transform.SetParent(ui.transform);
        Button.AddComponent<HandleStartBtn>();
        Button.AddComponent<GameTBButtonType>()._tbButtonType = TBButton.StartGame;
        ui.AddComponent<HandleStartGame>()._goStartGame = Button;
        ui.SetActive(true);

        new GameObject("SeriesGameServer").AddComponent<SeriesGameServer>().Players.AddRange(new[] { 1, 2 });
    }

    // 平台界面: 用户注视并点击开始按钮的窗口
    public static void Click()
    {
        // Gaze-enter is posted before the click, the order produced by a user who looks at the
        // window and then clicks.
        NotificationCenter.Instance.PostEvent("Object115_Object115_Wnd_OnGazeEnter", Button, EventArgs.Empty);
        NotificationCenter.Instance.PostEvent("Object115_Object115_Wnd", Button, EventArgs.Empty);
    }

    public static void Run(float seconds)
    {
        // The frame count is the duration divided by the fixed step, rounded: 1.5 s gives 75
        // frames and 0.1 s gives 5.
        for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--)
        {
            GameObject.RunFrame();
            frames++;
            string now = Screen();
            bool changed = now != screen;
            if (changed) Console.WriteLine($"[{frames * Time.fixedDeltaTime,5:F2}s] {screen = now}");
            // An avatar line follows each change and every 25th frame, once the local player's ID
            // 1 is in the dictionary.
            if ((changed || frames % 25 == 0) && GameManager.PlayersDataDictionary.TryGetValue(PhotonNetwork.player.ID, out PlayerSingleData self))
            {
                Transform target = GameManager.MouseTarget.transform;
                Console.WriteLine($"        own avatar at {self.PlayerGameObject.transform.position}, gaze target {target.position}, "
                    + $"pillar turned {target.eulerAngles.y % 360:F0}°, its light at y {target.GetChild(0).GetChild(0).localPosition.y:F2}");
            }
        }
    }

    static string Screen()
    {
        GameManager gm = GameManager.Instance;
        var players = GameManager.PlayersDataDictionary;
        // The holder is the player whose bomb-position transform is the bomb's parent; with no
        // match, FirstOrDefault gives key 0.
        string bomb = gm?.Bomb != null && gm.Bomb.activeSelf
            ? "on player " + players.FirstOrDefault(p => p.Value.PlayerBombPositionTransform == gm.Bomb.transform.parent).Key : "-";
        return $"start button {(Button.activeSelf ? "shown" : "hidden")} | state {gm?._gameState} | avatars [{string.Join(",", players.Keys)}]"
            + $" | bomb {bomb} | effects {GameObject.Scene.Count(g => g.GetComponent<DestroySelf>() != null)}";
    }
}
