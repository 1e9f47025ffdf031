/*
 * Shared enums for input phases, event triggers, enable conditions, directions, sound effects,
 * load mode, cryptex locks and fades, referenced from the game's scripts.
 */
using UnityEngine;

/// <summary>タッチ情報</summary>
public enum TouchInfo {
    /// <summary>
    /// None sits at -1, below Began through Canceled, which run 0 to 4.
    /// </summary>
    None = -1,
    Began = 0,
    Moved,
    Stationary,
    Ended,
    Canceled,
}

/// <summary>EventObjectHandlerのトリガー</summary>
public enum EventObjectTrigger {
    Click = 0,
    Condition,
    ObjectHandle,
}

/// <summary>クリック可能オブジェクトのEnable条件</summary>
public enum ConditionType {
    Progress = 0,
    Not,
    Unknown,
}

/// <summary>方角enum</summary>
public enum Direction {
    /// <summary>
    /// Up starts at 1, so Right is 2, Down 3 and Left 4; no member has the value 0.
    /// </summary>
    Up = 1,
    Right,
    Down,
    Left
}

/// <summary>再生するサウンドの種類</summary>
public enum SoundType {
    /// <summary>
    /// SoundManager.PlaySound uses these values as array indexes, so this order must match the
    /// order of its audio clips.
    /// </summary>
    Achieved = 0,
    ButtonTap,
    Clear,
    GetItem,
    Not,
}

/// <summary>ゲームのロードタイプ</summary>
public enum LoadType {
    NewGame = 0,
    Continue,
}

/// <summary>暗号錠のタイプ</summary>
public enum CryptexType {
    Letter = 0,
    Number = 1,
}

/// <summary>暗号錠の回転方向</summary>
public enum CryptexRotateDirection {
    Up = 0,
    Down = 1,
}

/// <summary>フェードのタイプ</summary>
public enum FadeType {
    FadeIn,
    FadeOut,
}
