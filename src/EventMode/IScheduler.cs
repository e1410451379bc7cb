namespace EventMode
{
    namespace Championship
    {
        // 스케줄 인터페이스 
        public interface IScheduler
        {
            void MakeSchedule();
            void NextRound();
        }
    } // namespace Championship
} // namespace EventMode
