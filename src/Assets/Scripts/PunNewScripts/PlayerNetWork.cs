using UnityEngine;

//玩家化身: 按 PlayerID 进入玩家字典, 销毁时离开
public class PlayerNetWork : MonoBehaviour
{
    public int PlayerID;

    //自己的 PlayerID 在生成后由 GameInitial 设置, 所以在 Start 里登记
    void Start()
    {
        PhotonView pv = this.GetComponent<PhotonView>();
        if (!pv.isMine)
        {
            PlayerID = pv.ownerId;
        }
        PlayerSingleData ps = new PlayerSingleData();
        ps.PlayerGameObject = this.gameObject;
        ps.PlayerBombPositionTransform = this.transform.GetChild(0);
        GameManager.PlayersDataDictionary[PlayerID] = ps;
    }

    void OnDestroy()
    {
        GameManager.PlayersDataDictionary.Remove(PlayerID);
    }
}
