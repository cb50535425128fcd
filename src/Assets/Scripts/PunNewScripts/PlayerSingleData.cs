/*
 * Describes one entry in GameManager.PlayersDataDictionary, which PlayerNetWork.Start fills under
 * the player's ID.
 */
using UnityEngine;

//玩家字典里的一个玩家
public class PlayerSingleData
{
    public GameObject PlayerGameObject;
    //炸弹放置的位置
    public Transform PlayerBombPositionTransform;
}
