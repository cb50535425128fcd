using System;
using System.IO;
using System.Linq;
using NcySocialRoomSDK;
using UnityEngine;
using Xunit;

// 每个工作一个测试: 场景由例子搭起, 脚本如程序自己那样连起来, 由帧循环与服务器替身驱动
public class GameTests : IDisposable
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Sounds are checked as "♪ name" lines in this captured output, so it must be redirected
    /// before any scene runs.
    /// </summary>
    public GameTests() => Console.SetOut(output);

    public void Dispose()
    {
        // Empties the scene so that a following Example.Scene call, in this test or the next,
        // finds no leftover objects.
        foreach (GameObject go in GameObject.Scene.ToArray()) UnityEngine.Object.Destroy(go);
    }

    /// <summary>
    /// The own player always has ID 1, as the start test asserts. This gives null once
    /// PlayerNetWork.OnDestroy has removed the entry.
    /// </summary>
    static GameObject Own => GameManager.PlayersDataDictionary.TryGetValue(1, out PlayerSingleData p) ? p.PlayerGameObject : null;
    /// <summary>
    /// Throws if that player has no entry, for example after their avatar was destroyed.
    /// </summary>
    static Transform BombSpot(int playerID) => GameManager.PlayersDataDictionary[playerID].PlayerBombPositionTransform;
    static int Effects => GameObject.Scene.Count(g => g.GetComponent<DestroySelf>() != null);
    static bool GazeMover => GameObject.Scene.Any(g => g.GetComponent<EyeTargetMover>() != null);

    // 房主点击开始; 另一位玩家站在 z = otherZ
    static void Begin(float otherZ = 0.8f)
    {
        Example.Scene(true);
        Example.Other.transform.position = new Vector3(0, 0, otherZ);
        Example.Run(0.1f);
        Example.Click();
    }

    [Fact]
    public void StartButtonIsShownToTheRoomHost()
    {
        Example.Scene(true);
        Assert.True(Example.Button.activeSelf);
        Dispose();

        Example.Scene(false);
        Example.Run(1.5f);
        Assert.False(Example.Button.activeSelf);
        // The self user is expected to be "u1", so naming it host later must show the button
        // without a new scene.
        NcySocialRoomApi.Instance.RoomHoster = "u1";
        Example.Run(1f);
        Assert.True(Example.Button.activeSelf);
    }

    [Fact]
    public void ClickOnTheStartGameButtonStartsTheGame()
    {
        Begin();
        Example.Run(0.06f);
        Assert.Equal(GameState.Gaming, GameManager.Instance._gameState);
        Assert.Equal(1, Own.GetComponent<PlayerNetWork>().PlayerID);
        Assert.True(Vector3.Distance(Vector3.zero, Own.transform.position) < 0.01f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MouseTag"));
        Assert.True(GazeMover);
        Dispose();

        Example.Scene(true);
        // A button whose type is None must not start the game, so the state stays Ready and no own
        // avatar appears.
        Example.Button.GetComponent<GameTBButtonType>()._tbButtonType = TBButton.None;
        Example.Run(0.1f);
        Example.Click();
        Example.Run(0.5f);
        Assert.Equal(GameState.Ready, GameManager.Instance._gameState);
        Assert.Null(Own);
    }

    [Fact]
    public void OwnAvatarWalksToWhereTheCameraGazes()
    {
        Begin();
        Example.Run(0.1f);
        Transform target = GameManager.MouseTarget.transform;
        // The target sits 0.01 above the gazed ground point, and only the own avatar, not the
        // other, walks toward it.
        Assert.True(target.position == new Vector3(0, 0.01f, 0.8f));

        Transform look = new GameObject().transform;
        look.position = new Vector3(1, 0, 0);
        Camera.main.transform.LookAt(look);
        Example.Run(0.1f);
        Assert.True(target.position == new Vector3(1, 0.01f, 0));
        float before = Vector3.Distance(Own.transform.position, target.position);
        Example.Run(0.5f);
        Assert.True(Vector3.Distance(Own.transform.position, target.position) < before - 0.1f);
        Assert.True(Example.Other.transform.position == new Vector3(0, 0, 0.8f));
    }

    [Fact]
    public void BombPassesOnlyWhenItsHolderComesClose()
    {
        // The bomb appears about 1.6 s after the click, on player 1 (the first in the server's
        // list), and stays there while player 2 is 3 away.
        Begin(-3);
        Example.Run(2.5f);
        Assert.Same(BombSpot(1), GameManager.Instance.Bomb.transform.parent);

        Example.Other.transform.position = new Vector3(0, 0, 0.8f);
        Example.Run(1.5f);
        Assert.Same(BombSpot(2), GameManager.Instance.Bomb.transform.parent);
    }

    [Fact]
    public void SoundsPlayOnTheirMessages()
    {
        Begin();
        Example.Run(2f);
        Assert.Contains("♪ BombTransfer", output.ToString());
        Assert.DoesNotContain("♪ BombCountDown", output.ToString());
        // At 6.5 s the alarm, due about 4 s after the 1.5 s bomb, has sounded, but the burst, due
        // at about 7.5 s, has not.
        Example.Run(4.5f);
        Assert.Contains("♪ BombCountDown", output.ToString());
        Assert.DoesNotContain("♪ BombBurst", output.ToString());
        Example.Run(2f);
        Assert.Contains("♪ BombBurst", output.ToString());
    }

    [Fact]
    public void DeathRemovesOnlyTheDeadPlayersOwnThings()
    {
        Begin();
        Example.Run(8f);
        // With the players close, the bomb has passed to player 2, who dies, so the own avatar,
        // mouse target and gaze mover remain. The two effects are gone 2.7 s later.
        Assert.Equal(2, Effects);
        Assert.NotNull(Own);
        Assert.NotNull(GameObject.FindGameObjectWithTag("MouseTag"));
        Assert.True(GazeMover);
        Example.Run(2.7f);
        Assert.Equal(0, Effects);
        Dispose();

        // Apart, player 1 keeps the bomb and dies, so all of player 1's own things are removed.
        Begin(-3);
        Example.Run(8f);
        Assert.Equal(2, Effects);
        Assert.Null(Own);
        Assert.Null(GameObject.FindGameObjectWithTag("MouseTag"));
        Assert.False(GazeMover);
    }

    [Fact]
    public void GameOverRemovesOwnAvatarAndShowsTheStartButtonAgain()
    {
        Begin();
        // The burst comes at about 7.5 s and game over 3.5 s later, at about 11 s, so the avatar
        // still exists at 10.5 s and is gone at 11.5 s.
        Example.Run(10.5f);
        Assert.NotNull(Own);
        Example.Run(1f);
        Assert.False(GameManager.Instance.Bomb.activeSelf);
        Assert.Null(Own);
        Assert.Equal(GameState.Ready, GameManager.Instance._gameState);
        Assert.True(Example.Button.activeSelf);
    }
}
