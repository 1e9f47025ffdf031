using UnityEngine;

/// <summary>
/// 直線移動の補間クラス
/// </summary>
public class MoveLiner : MonoBehaviour
{
    //時間と座標とイージングを変数に格納。また、inspectorで見れるようにする。
    [SerializeField, Range(0, 10)] float time;
    [SerializeField] Vector3 endPosition;
    [SerializeField] AnimationCurve curve;
    System.Action MoveFinish;
    float startTime;
    Vector3 startPosition;

    /// <summary>
    /// 移動ことが終わったことを通知する
    /// </summary>
	private void OnMoveFinish()
    {
        // A move started with a null callback finishes silently.
        if (MoveFinish != null)
        {
            MoveFinish();
        }
    }

    //StartからEnabledにもっていき、入力しないといけないようにする。
    private void Start()
    {
        // Stays idle until MoveTo enables it.
        enabled = false;
    }

    /// <summary>
    /// 指定座標へオブジェクトを移動させる
    /// </summary>
    /// <param name="position">終点座標</param>
    public void MoveTo(Vector3 position, System.Action moveFinish)
    {
        // Stored before enabling, so OnEnable starts toward this target; if the component is already
        // enabled, the move keeps its old start time and start point.
        endPosition = position;
        MoveFinish = moveFinish;

        //enabledにして動く状態にする
        enabled = true;
    }

    /// <summary>
    /// Runs on each enable, so every MoveTo restarts timing from the current position; a time of 0
    /// snaps at once and reports finish.
    /// </summary>
    void OnEnable()
    {
        //もし時間が0以下ならば、終了座標へスナップする。enabledをfalseにして、OnMoveFinishで終える。
        if (time <= 0)
        {
            transform.position = endPosition;
            enabled = false;
            OnMoveFinish();
            return;
        }

        //開始時間にTime.timeSinceLevelLoad（シーンが読み込まれてから現在までの時間）を格納
        startTime = Time.timeSinceLevelLoad;
        //移動開始位置に、自身の現在座標を格納
        startPosition = this.transform.position;
    }

    /// <summary>
    /// With time 2 and 0.5 seconds elapsed, the curve is sampled at 0.25; the curve output is used
    /// directly as the Lerp fraction.
    /// </summary>
    private void FixedUpdate()
    {
        //経過時間にTime.timeSinceLevelLoad（シーンが読み込まれてから現在までの時間）と開始時間の差。
        var t = Time.timeSinceLevelLoad - startTime;
        //もしその値が、設定した時間よりも大きかったら、
        if (t > time)
        {
            //移動先の座標にして、その動作を終える。
            transform.position = endPosition;
            // Disabling stops FixedUpdate, so the finish callback fires only once per move.
            enabled = false;
            //移動終了を通知
            OnMoveFinish();
            return;
        }

        //経過時間を0~1に正規化する
        var normalizedTime = t / time;//何かしら0~1になる
        //イージングの値に対応する移動量を決定する
        var normalizedValue = curve.Evaluate(normalizedTime);//対応する値
        //0から1間での補間を決める
        transform.position = Vector3.Lerp(startPosition, endPosition, normalizedValue);
    }

    // 位置が分かりやすくシーンビューにギズモを描画する
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawSphere(endPosition, 0.1f);
        // Before the first move, the start point is still the zero vector.
        Gizmos.DrawSphere(startPosition, 0.1f);
        Gizmos.DrawLine(startPosition, endPosition);
    }
}
