using System.Linq;
using UnityEngine;

/// <summary>
/// プレイヤー。Stands on a move point facing a direction, and walks between the points that allow it.
/// </summary>
public class Player : MonoBehaviour {

    public CameraAngleController cameraAngleController;
    [SerializeField] MoveLiner moveLiner;
    private MovePoint currentPoint;
    private Direction direction;
    private MovePoint[] movePoints = new MovePoint[0];

    /// <summary>
    /// ポイントに立つ。Up faces 0 degrees about y, Right 90, Down 180, Left 270; the point and
    /// direction are saved.
    /// </summary>
    public void SetCurrentPoint(MovePoint point, Direction direction) {
        currentPoint = point;
        this.direction = direction;
        transform.position = point.transform.position;
        transform.localEulerAngles = new Vector3(0, ((int)direction - 1) * 90, 0);

        GameManager.Settings.Point = point.name;
        GameManager.Settings.Direction = (int)direction;
        CsvManager.GetCsv<SettingsCsv>().Save();
    }

    public void SetPlace(string name) {
        GameManager.Settings.Place = name;
        CsvManager.GetCsv<SettingsCsv>().Save();
    }

    public void RefindMovePoints() {
        movePoints = FindObjectsOfType<MovePoint>();
    }

    /// <summary>
    /// 指定方向に移動する。Walks to the nearest point that way (Up +z, Right +x, Down -z, Left -x),
    /// when the current point allows it.
    /// </summary>
    public void Move(Direction moveDirection) {
        if (currentPoint == null || !currentPoint.CheckDirection(moveDirection)) return;

        Vector3 from = currentPoint.transform.position;
        MovePoint next = movePoints
            .Where(point => point != currentPoint && Ahead(point.transform.position - from, moveDirection) > 0)
            .OrderBy(point => Vector3.Distance(point.transform.position, from))
            .FirstOrDefault();
        if (next == null) return;

        moveLiner.MoveTo(next.transform.position, () => SetCurrentPoint(next, direction));
    }

    /// <summary>How far the offset lies in the direction.</summary>
    private static float Ahead(Vector3 offset, Direction moveDirection) {
        switch (moveDirection) {
            case Direction.Up: return offset.z;
            case Direction.Right: return offset.x;
            case Direction.Down: return -offset.z;
            default: return -offset.x;
        }
    }
}
