/*
 * Drives the title screen, turning button taps into sounds, a confirmation popup, save-data resets
 * and the move to the main scene. Continue is disabled when no achieved progress exists. Starting
 * or continuing disables both buttons, fades out, then loads the main scene asynchronously while a
 * label shows the load percentage. Starting over existing progress first asks through the popup,
 * and only Yes clears item, progress and location data before loading. GameManager.loadType
 * records the chosen mode for the main scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// タイトルシーンを管理するクラス
/// </summary>
public class TitleScene : MonoBehaviour {
    [SerializeField] Button startButton;         // ニューゲームボタン
    [SerializeField] Button continueButton;      // コンティニューボタン
    [SerializeField] Popup popup;

    private void Start() {
        InitScene();
    }

    private void InitScene() {
        var progressCsv = CsvManager.GetCsv<ProgressCsv>();
        // Continue is only ever disabled here; otherwise it keeps whatever interactable state the
        // scene gave it.
        if (!progressCsv.IsExistAchieved()) continueButton.interactable = false;

        // 広告が残ってたら消す
        AdManager.Hide();
    }

    /// <summary>フェードしながらゲームシーンをロードする</summary>
    public void FadeAndLoadScene() {
        // Loading is placed in the callback handed to FadeOut with a one-second duration, rather
        // than started directly.
        FadeManager.instance.FadeOut(1f, () => StartCoroutine(LoadScene()));
    }

    /// <summary>ゲームシーンを非同期でロードする</summary>
    private IEnumerator LoadScene() {
        var async = SceneManager.LoadSceneAsync(GameManager.MainSceneName);
        // With activation held back, Unity stops reporting progress at 0.9, which is what ends the
        // loop below.
        async.allowSceneActivation = false;
        FadeManager.instance.ShowLoadingLabel();

        // ローディング演出
        while (async.progress < 0.9f) {
            // For example, progress 0.45 shows "Loading...45%".
            FadeManager.instance.loadingLabel.text = "Loading..." + (async.progress * 100).ToString("F0") + "%";
            yield return null;
        }

        // ぜんぶロードできたら
        FadeManager.instance.loadingLabel.text = "Loading...99%";
        // Holds the 99% label for half a second before letting the scene switch.
        yield return new WaitForSeconds(0.5f);
        async.allowSceneActivation = true;
    }

    /// <summary>ニューゲームボタンを押したときに呼び出す関数</summary>
    public void OnClickStart() {
        // Taps during a fade are ignored so a load cannot be started twice.
        if (FadeManager.instance.isFading) return;
        SoundManager.PlaySound(SoundType.ButtonTap);

        // もし進捗が存在していたら
        var progressCsv = CsvManager.GetCsv<ProgressCsv>();
        if (progressCsv.IsExistAchieved()) {
            popup.Show("最初から始めますか？");
            // Nothing is cleared unless the player confirms; choosing No just closes the popup.
            popup.YesAction = () => {
                ButtonsInteractable(flag: false);
                InitializeData();
                FadeAndLoadScene();
                GameManager.loadType = LoadType.NewGame;
                popup.Hide();
            };
            popup.NoAction = () => popup.Hide();
            // 進捗がなかったらそのままロード
        } else {
            // With no achieved progress, the scene loads at once with no confirmation and no data
            // reset.
            ButtonsInteractable(flag: false);
            FadeAndLoadScene();
        }
    }

    /// <summary>コンティニューボタンを押したときに呼び出す関数</summary>
    public void OnClickContinue() {
        if (FadeManager.instance.isFading) return;
        SoundManager.PlaySound(SoundType.ButtonTap);
        ButtonsInteractable(flag: false);
        GameManager.loadType = LoadType.Continue;
        FadeAndLoadScene();
    }

    /// <summary>シェアボタンを押したときに呼び出す関数</summary>
    public void OnClickShare() {
        // Share and the link buttons do not check isFading or disable other buttons.
        SoundManager.PlaySound(SoundType.ButtonTap);
        GameManager.instance.Share();
    }

    /// <summary>他のアプリボタンを押したときに呼び出す関数</summary>
    public void OnClickOtherApps() {
        SoundManager.PlaySound(SoundType.ButtonTap);
        Application.OpenURL(GameManager.AppsURL);
    }

    /// <summary>レビューボタンを押したときに呼び出す</summary>
    public void OnClickReview() {
        SoundManager.PlaySound(SoundType.ButtonTap);
        Application.OpenURL(GameManager.ReviewURL);
    }

    /// <summary>ボタンの有効・無効を一気に切り替える</summary>
    private void ButtonsInteractable(bool flag) {
        startButton.interactable = flag;
        continueButton.interactable = flag;
    }

    /// <summary>
    /// Each CSV is reset and saved right away, in order: items, progress, then location settings.
    /// </summary>
    private void InitializeData() {
        // アイテムデータの初期化
        var itemCsv = CsvManager.GetCsv<ItemCsv>();
        itemCsv.DeleteAll();
        itemCsv.Save();

        // 進捗の初期化
        var progressCsv = CsvManager.GetCsv<ProgressCsv>();
        progressCsv.ResetAchievedProgress();
        progressCsv.Save();

        // 設定の初期化
        var csv = CsvManager.GetCsv<SettingsCsv>();
        csv.ResetLocationData();
        csv.Save();
    }
}
