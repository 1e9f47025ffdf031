/// <summary>
/// Base for events tied to the row of the progress CSV whose id is the GameObject's name.
/// AchieveProgress plays an optional sound at once. After a short delay it marks and saves the row,
/// shows an alert if a subclass set AchievedAlertText, and marks the related ids. IsAchieved reads
/// the state back through EventManager. Helper methods subscribe actions to linked spots' enable
/// and disable events and to the item controller's use and tap events.
/// </summary>
public class EventProgress:EventObject
{
    public string ProgressId
    {
        get { return gameObject.name; }
    }

    /// 関連して達成される進行度
    [UnityEngine.SerializeField]
    protected string[] RelatedProgressIds;

    /// 進行度達成時にSEを鳴らすか
    [UnityEngine.SerializeField]
    protected bool PlaySoundOnAchieved;

    /// <summary>
    /// 進行度達成時のアラートテキスト
    /// </summary>
    protected string AchievedAlertText = string.Empty;

    /// <summary>
    /// 進行度を達成にする
    /// </summary>
    public virtual void AchieveProgress()
    {
        // Marking is deferred by 0.01 s, so IsAchieved stays false for the rest of the current
        // call, and the sound below plays before the save.
        GameManager.instance.DelayAction(0.01f, () =>
        {
            // 進行度を達成に変更
            ProgressCsv progressCsv = CsvManager.GetCsv<ProgressCsv>();
            Progress progress = progressCsv.GetById(ProgressId);
            progress.IsAchieved = true;
            progressCsv.Save();

            AlertOnAhchievedProgress();

            AchieveRelatedProgress();
        });

        // 関連SEの設定
        if(PlaySoundOnAchieved) {
            SoundManager.PlaySound(SoundType.Achieved);
        }
    }

    /// <summary>
    /// 関連する進行度の達成み
    /// </summary>
    public virtual void AchieveRelatedProgress() {
        // 進行度を達成に変更
        ProgressCsv progressCsv = CsvManager.GetCsv<ProgressCsv>();
        // Each related row is marked achieved and all are saved in one write. These rows get no
        // alert, and their own related ids are not followed.
        foreach (string id in RelatedProgressIds) {
            var progress = progressCsv.GetById(id);
            progress.IsAchieved = true;
        }
        progressCsv.Save();
    }

    /// <summary>
    /// 進行度達成時のアラート
    /// </summary>
    private void AlertOnAhchievedProgress() {
        if (string.IsNullOrEmpty(AchievedAlertText) == false) {
            GameController.AlertController.Alert(AchievedAlertText);
        }
    }

    public bool IsAchieved
    {
        get
        {
            return EventManager.IsAchieved(ProgressId);
        }
    }

    /// <summary>
    /// 紐付けスポット起動時にアクション実行
    /// </summary>
    public void AddEventOnSpotEnable(System.Action action) {
        // These helpers only add handlers, so calling one twice registers the action twice.
        System.Array.ForEach(RequireSpots, spot => spot.OnSpotEnable += action);
    }

    /// <summary>
    /// 紐付けスポット停止時にアクション実行
    /// </summary>
    public void AddEventOnSpotDisable(System.Action action) {
        System.Array.ForEach(RequireSpots, spot => spot.OnSpotDisable += action);
    }

    /// <summary>
    /// アイテムを二つまとめて使用する
    /// </summary>
    public void OnUseItemTwoWay(string itemId1 , string itemId2 , System.Action onUse) {
        GameController.ItemController.OnUseToItem += (item1, item2) =>
        {
            // The match ignores order: with ids a and b, using a on b or b on a both call onUse.
            if ((item1.Id == itemId1 && item2.Id == itemId2) || (item1.Id == itemId2 && item2.Id == itemId1))
                onUse();
        };
    }

    /// <summary>
    /// アイテムを片道で使用する
    /// </summary>
    public void OnUseItemOneWay(string targetItemId, string itemId, System.Action onUse) {
        GameController.ItemController.OnUseToItem += (item1, item2) =>
        {
            // Order matters here: onUse fires only when the target item comes first and itemId
            // second.
            if (item1.Id == targetItemId && item2.Id == itemId)
                onUse();
        };
    }

    /// <summary>
    /// アイテムをタップ
    /// </summary>
    public void OnTapItem(string itemId , System.Action onTap) {
        GameController.ItemController.OnTapItem += (item) =>
        {
            if (item.Id == itemId)
                onTap();
        };
    }
}
