/// <summary>
/// Read-only camera data view: a validity flag, the camera type and its data.
/// </summary>
interface ICameraData
{
    bool isValid { get; }
    CameraType getType { get; }
    CameraData getData { get; }
}
