namespace Gong.Mechanism
{
    /// <summary>
    /// One throwing motion (a row of the throw motion table): the animator parameter that plays
    /// it, how long it lasts, the delays before and after the release, and whether the ball is held
    /// in the hand while it plays.
    /// </summary>
    public class DThrowMotionInfo
    {
        public int Index;
        public int ParameterValue;
        public float MotionTime;
        public float DelayTime;
        public float BeforeDelay;
        public bool AttachToHand;
    }
}
