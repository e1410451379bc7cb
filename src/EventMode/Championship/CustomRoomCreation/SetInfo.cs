namespace EventMode.Championship.CustomRoomCreation
{
    /// <summary>
    /// What the room creation box is opened with: the callback that gets the new room's settings
    /// once the host confirms, and the one called when the box closes.
    /// </summary>
    public class SetInfo
    {
        public System.Action onClose;
        public System.Action<RoomSetInfo> onOpenChampionship;
    }
}
