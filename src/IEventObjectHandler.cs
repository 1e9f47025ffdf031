/// <summary>
/// Press and release are separate calls, so an implementer may act on either.
/// </summary>
interface IEventObjectHandler {
    void Click();   // マウスを押したときの処理
    void ClickUp(); // マウスのクリックを離したときの処理
}
