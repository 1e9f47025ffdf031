/*
 * Lazily created singleton that loads item prefabs and sprites through Unity's Resources API,
 * building each path from fixed folder prefixes plus an item id or file name.
 */
using UnityEngine;

/// <summary>リソース読込用</summary>
public class ResourceManager {

    private const string PrefabsPath = "Prefabs/";
    private const string ItemsPath = "Items/";
    private const string SpritesPath = "Sprites/";

    #region シングルトン
    private ResourceManager() {}
    private static ResourceManager instance = null;

    public static ResourceManager Instance {
        get {
            // The instance is created on first access; the private constructor keeps other code
            // from making more.
            if (instance == null) instance = new ResourceManager();
            return instance;
        }
    }
    #endregion

    /// <summary>アイテムのプレハブを取得する</summary>
    public GameObject GetItemPreviewPrefab(string itemId) {
        // For item id "key" this loads "Prefabs/Items/key"; Resources.Load returns null when
        // nothing matches.
        return Resources.Load<GameObject>(PrefabsPath + ItemsPath + itemId);
    }

    /// <summary>アイテム画像を取得する</summary>
    public Sprite GetItemImage(string itemId) {
        // Same id scheme under the sprites folder, e.g. "Sprites/Items/key".
        return Resources.Load<Sprite>(SpritesPath + ItemsPath + itemId);
    }

    /// <summary>Spritesフォルダ直下の画像リソースを取得する</summary>
    public Sprite GetSprite(string filename) {
        return Resources.Load<Sprite>(SpritesPath + filename);
    }
}
