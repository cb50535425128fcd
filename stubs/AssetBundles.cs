// 资源包加载器 AssetBundles 的替身: 从随主代码发布的数据文件 (内嵌资源, 名为资源包名) 读出预制体, 美术是空白的。
// 每行一个预制体: 名字, 然后 tag=标签、layer=层号、组件类型 (其后 字段=声音名)、/子/孙。
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleManager
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static GameObject LoadAssetBundleSync(string bundle, string asset)
        {
            if (!prefabs.ContainsKey(bundle + "/" + asset)) Load(bundle);
            return prefabs[bundle + "/" + asset];
        }

        static void Load(string bundle)
        {
            var reader = new StreamReader(typeof(AssetBundleManager).Assembly.GetManifestResourceStream(bundle));
            for (string line; (line = reader.ReadLine()) != null;)
            {
                if (line == "" || line[0] == '#') continue;
                string[] words = line.Split(' ');
                GameObject go = Prefab(words[0], null);
                prefabs[bundle + "/" + go.name] = go;
                Component last = null;
                foreach (string word in words.Skip(1))
                {
                    string[] pair = word.Split('=');
                    if (pair[0] == "tag") go.tag = pair[1];
                    else if (pair[0] == "layer") go.layer = int.Parse(pair[1]);
                    else if (pair.Length == 2) last.GetType().GetField(pair[0]).SetValue(last, new AudioClip { name = pair[1] });
                    else if (word[0] == '/') foreach (string child in word.Substring(1).Split('/')) go = Prefab(child, go);
                    else last = go.AddComponent(typeof(AssetBundleManager).Assembly.GetType(word));
                }
            }
        }

        // 预制体不在场景中
        static GameObject Prefab(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            GameObject.Scene.Remove(go);
            go.transform.SetParent(parent?.transform);
            return go;
        }
    }
}
