/// <summary>
/// Serializable sample of one recorded sled: path percentage, roll angle, speed and camera
/// acceleration.
/// </summary>
[System.Serializable]
public class RecordEntity
{
    public float position;
    public float angle;
    public float speed;
    public float accel;

    public RecordEntity(float pos, float angle, float speed, float accel)
    {
        this.position = pos;
        this.angle = angle;
        this.speed = speed;
        this.accel = accel;
    }
}
