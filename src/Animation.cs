/*
 * Wires legacy Animation clips to inspector-set callbacks and keeps a keyed registry of UI refresh
 * callbacks. On Awake, AnimationEventHandler adds one event to its Animation's clip unless an
 * event with the same group number is already there, and OnEvent invokes the serialized UnityEvent
 * when playback reaches it. UIRefresh stores ACT entries under an integer key and runs every
 * still-valid entry whose type matches on Action(type). Entries can be dropped by key, or pruned
 * once spent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

//! AnimationEventHandler.
[RequireComponent(typeof(Animation))]
public class AnimationEventHandler : MonoBehaviour {
    [System.Serializable]
    public class OnAnimationEvent : UnityEvent { }

    private Animation         animation;
    private AnimationEvent eventHandle;

    [SerializeField]
    private OnAnimationEvent aniEvent;

    [SerializeField]
    private float     eventTime = 0.0f;

    [SerializeField]
    private int         groupNo = 0;

    // ------------------------------------------------------------------------------------------------
    private void Awake() {
        animation = gameObject.GetComponent<Animation>();
        if (null != animation) {
            eventHandle                 = new AnimationEvent();
            // The animation system calls the method of this name on the GameObject, which reaches
            // OnEvent below.
            eventHandle.functionName    = "OnEvent";
            eventHandle.intParameter    = groupNo;
            // eventTime is a fraction of the clip length, not seconds: 0.5 on a 2-second clip puts
            // the event at 1.0 s.
            eventHandle.time            = eventTime * animation.clip.length;

            // If any event already on the clip has an intParameter equal to groupNo, nothing is
            // added, so repeated Awake calls for the same group do not stack events. Only the int
            // parameter is compared, not the function name or time.
            foreach (AnimationEvent evt in animation.clip.events) {
                if (evt.intParameter == groupNo) {
                    return;
                }
            }

            animation.clip.AddEvent(eventHandle);
        }
    }

    private void OnEvent() {
        if (null != aniEvent) {
            aniEvent.Invoke();
        }
    }
}

public class UIRefresh {
    struct VAL {
        public int key;
        public ACT act;

        public VAL(int key, ACT act) {
            this.key = key;
            this.act = act;
        }
    }
    public interface ACT {
        int type { get; }
        bool isValid { get; }

        void Action();
    }
    public class UIAction : ACT {
        public UIAction(int type, Action action, bool isOnlyOne = false) {
            this.type = type;
            this.action = action;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action action { get; private set; }
        public bool isValid { get { return (null != action); } }
        public bool isOnlyOne { get; private set; }

        public void Action() {
            if (!isValid)
                return;

            action();

            // Clearing the delegate makes isValid false, so the action never runs again and
            // Remove() can prune it.
            if (isOnlyOne)
                action = null;
        }
    }
    public class UIAction<T> : ACT {
        public UIAction(int type, Action<T> action, T arg, bool isOnlyOne = false) {
            this.type = type;
            this.action = action;
            this.arg = arg;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T> action { get; private set; }
        public T arg { get; private set; }
        public bool isValid { get { return (null != action); } }
        public bool isOnlyOne { get; private set; }

        public void Action() {
            if (!isValid)
                return;

            action(arg);

            if (isOnlyOne)
                action = null;
        }
    }
    public class UIAction<T1, T2> : ACT {
        public UIAction(int type, Action<T1, T2> action, T1 arg1, T2 arg2, bool isOnlyOne = false) {
            this.type = type;
            this.action = action;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.isOnlyOne = isOnlyOne;
        }

        public int type { get; private set; }
        public Action<T1, T2> action { get; private set; }
        public T1 arg1 { get; private set; }
        public T2 arg2 { get; private set; }
        public bool isValid { get { return (null != action); } }
        public bool isOnlyOne { get; private set; }

        public void Action() {
            if (!isValid)
                return;

            action(arg1, arg2);

            if (isOnlyOne)
                action = null;
        }
    }

    /// <summary>
    /// Entries are kept in registration order, and the same key may appear many times.
    /// </summary>
    System.Collections.Generic.List<VAL> list = new System.Collections.Generic.List<VAL>(64);

    public bool Register(int key, ACT act) {
        if (null == act)
            return false;

        // There is no duplicate check, so registering the same action twice makes it run twice per
        // matching Action call.
        list.Add(new VAL(key, act));
        return true;
    }

    public void Remove(int key) {
        list.RemoveAll((VAL val) => {
            return val.key == key;
        });
    }

    /// <summary>
    /// Prunes entries whose action is no longer valid, such as one-shot actions that have already
    /// run.
    /// </summary>
    public void Remove() {
        list.RemoveAll((VAL val) => {
            bool removeInvalid = true;
            return removeInvalid && false == val.act.isValid;
        });        
    }

    public void Clear() {
        list.Clear();
    }

    /// <summary>
    /// Matches on the action's type, not the registration key. Callbacks must not Register, Remove
    /// or Clear on this instance during the loop, since changing a List inside foreach throws
    /// InvalidOperationException.
    /// </summary>
    public void Action(int type) {
        foreach (var val in list) {
            if (type == val.act.type && val.act.isValid) {
                val.act.Action();
            }
        }
    }
}
