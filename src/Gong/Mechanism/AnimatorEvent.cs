/*
 * A registry of callbacks keyed by animation event type. Each Type slot holds one multicast
 * Action: Register adds to it, Remove clears it or subtracts from it, and OnEvent invokes whatever
 * is registered. PlayerAnimation exposes one shared instance through its static AnimEvent
 * property.
 */
using System;

namespace Gong.Mechanism
{
    public class AnimatorEvent
    {
        public enum Type
        {
            // 투구
            ThrowStart,         // 투구 시작
            Throw,              // 투구 하는 순간
            ThrowEnd,           // 투구 완료됨

            CatcherCatchReady,  // 캐쳐가 볼을 받기 전 포즈
            CatcherReturn,      // 캐쳐가 공을 던지는 순간
            CatcherReturn1B,    // 1루로 던지는 순간
            CatcherReturn3B,    // 3루로 던지는 순간

            StealBase,          // 도루 시작
            Hit,                // 타구를 쳤다
            RunToFirstBase,     // 타자가 1루로 달리는 순간
            AttachBall2Hand,

            /// <summary>
            /// Used only as the slot count; it is not itself a usable event.
            /// </summary>
            Max
        };

        const string log = "[Ani.Event]";

        readonly Action[] events = new Action[(int)Type.Max];

        public AnimatorEvent()
        {
        }

        public void Register(Type type, Action func)
        {
            if (0 <= (int)type && (int)type < (int)Type.Max)
            {
                // Delegates combine, so registering the same handler twice makes it run twice per
                // event.
                events[(int)type] += func;
            }
            else
            {
                Log.Error(log, "({0}) event register failed!", type);
            }
        }

        /// <summary>
        /// A null func empties the slot; otherwise one occurrence of func is removed. Out-of-range
        /// types are ignored without logging.
        /// </summary>
        public void Remove(Type type, Action func = null)
        {
            if (0 <= (int)type && (int)type < (int)Type.Max)
            {
                if (func == null)
                {
                    events[(int)type] = null;
                }
                else
                {
                    events[(int)type] -= func;
                }
            }
        }

        public void Remove()
        {
            for (int i = 0; i < (int)Type.Max; ++i)
            {
                events[i] = null;
            }
        }

        public void OnEvent(Type type)
        {
            // An empty slot is reported as an error, so firing an event nobody listens to is
            // logged rather than silent.
            Action action = (0 <= (int)type && (int)type < (int)Type.Max) ? events[(int)type] : null;

            if (action == null)
            {
                Log.Error(log, "({0}) event action failed!", type);
                return;
            }

            action.Invoke();
        }

    }


}
