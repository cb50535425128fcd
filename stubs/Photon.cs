// Photon PUN 的替身: 本进程里的一个房间, 只有脚本调用的成员。
// 宿主可用 PhotonNetwork.InstantiateFor 放入房间里其他玩家的对象 (PhotonView 不是自己的)。
using UnityEngine;

public class PhotonPlayer
{
    public int ID;
}

public class PhotonView : MonoBehaviour
{
    public int ownerId;
    public bool isMine => ownerId == PhotonNetwork.player.ID;
}

public static class PhotonNetwork
{
    /// <summary>
    /// The local player ID is fixed at 1 here; PUN assigns it on joining a room.
    /// </summary>
    public static PhotonPlayer player = new PhotonPlayer { ID = 1 };

    /// <summary>
    /// Rotation and group are ignored here, unlike PUN.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        InstantiateFor(player.ID, prefabName, position);

    // 预制体名为 "资源包/资源"
    public static GameObject InstantiateFor(int ownerId, string prefabName, Vector3 position)
    {
        int slash = prefabName.LastIndexOf('/');
        GameObject go = Object.Instantiate(AssetBundles.AssetBundleManager.LoadAssetBundleSync(prefabName.Substring(0, slash), prefabName.Substring(slash + 1)));
        go.GetComponent<PhotonView>().ownerId = ownerId;
        go.transform.position = position;
        return go;
    }

    public static void Destroy(GameObject go) => Object.Destroy(go);
}

namespace ExitGames.Photon.DemoPunVoice
{
    // 在自己的位置经 PhotonNetwork 按名字生成预制体, 归本地玩家所有
    public class CharacterInstantiation : MonoBehaviour
    {
        public GameObject[] PrefabsToInstantiate;
        public delegate void OnCharacterInstantiated(GameObject character);
        public static event OnCharacterInstantiated CharacterInstantiated;

        void Start()
        {
            GameObject go = PhotonNetwork.Instantiate(PrefabsToInstantiate[0].name, transform.position, Quaternion.identity, 0);
            CharacterInstantiated?.Invoke(go);
        }
    }
}
