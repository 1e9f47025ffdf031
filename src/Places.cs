using UnityEngine;

/// <summary>
/// 配置している場所のポイントをまとめて配列に格納しておくクラス
/// 配置コマンドで使用する
/// </summary>
public class Places : MonoBehaviour
{
    /// <summary>
    /// Entries may be null or unordered; this class does not check them.
    /// </summary>
    public GameObject[] PlaceArray; //位置が分かるようにpublicにしました
}
