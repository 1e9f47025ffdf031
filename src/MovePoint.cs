/*
 * Stores one point's flags: whether it is a storage spot, and which of the four directions are
 * open. CheckDirection returns the flag that matches the given Direction.
 */
using UnityEngine;

/// <summary>
/// 置き場に格納→動かす(逆も)のステートを管理するためのポイント
/// 移動スクリプトの移動可能フラグを切り替えるのに使用する
/// </summary>
public class MovePoint : MonoBehaviour
{
    //置き場かどうか
    public bool SavePoint;

    //移動方法格納用
    public bool Up;
    public bool Left;
    public bool Down;
    public bool Right;

    /// <summary>
    /// 引数が、指定方向移動可能な場合はtrue、それ以外はfalseを返す
    /// </summary>
    public bool CheckDirection(Direction direction)
    {
        // Any Direction value other than these four falls through every branch and returns false.
        if (direction == Direction.Up)
        {
            return Up;
        }
        else if (direction == Direction.Left)
        {
            return Left;
        }
        else if (direction == Direction.Down)
        {
            return Down;
        }
        else if (direction == Direction.Right)
        {
            return Right;
        }

        //エラー時はfalseを返す
        return false;
    }
}
