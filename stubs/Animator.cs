// Stand-in for the game engine's animator, not the engine: parameters, states named by their bool
// or trigger, state behaviours and animation events. There are no clips.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This stub's AnimatorStateInfo is empty, so behaviours always get a default value; Unity's
    /// carries the state's hash, length and normalized time.
    /// </summary>
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimatorState
    {
        public string name;
        public float length;
        public StateMachineBehaviour[] behaviours;
        public readonly List<(float time, string method)> events = new List<(float, string)>();

        public AnimatorState AddEvent(float time, string method)
        {
            events.Add((time, method));
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        public AnimatorState state;
        private float stateTime;
        private int nextEvent;

        public void SetBool(string name, bool value) => bools[name] = value;

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
                triggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        /// <summary>
        /// Host: the first state added is the default; a length of 0 never runs out.
        /// </summary>
        public AnimatorState AddState(string name, float length, params StateMachineBehaviour[] behaviours)
        {
            AnimatorState s = new AnimatorState { name = name, length = length, behaviours = behaviours };
            states.Add(s);
            return s;
        }

        private bool IsOn(AnimatorState s) => bools.TryGetValue(s.name, out bool on) && on;

        /// <summary>
        /// A state of length 0 that no bool names stays once entered (a death pose).
        /// </summary>
        private bool IsFinal(AnimatorState s) => s != states[0] && s.length == 0 && !bools.ContainsKey(s.name);

        /// <summary>
        /// Unity takes transitions from an Animator Controller; this stub instead moves to the
        /// first other state whose bool is true, else to the state of a pending trigger, else back
        /// to the first state.
        /// </summary>
        internal void Tick()
        {
            if (states.Count == 0)
                return;
            if (state == null)
                Enter(states[0]);
            if (!IsOn(state) && !IsFinal(state))
            {
                AnimatorState next = states.Find(s => s != state && IsOn(s));
                string trigger = triggers.Find(t => states.Exists(s => s.name == t));
                if (next == null && trigger != null)
                {
                    triggers.Remove(trigger);
                    next = states.Find(s => s.name == trigger);
                }
                if (next == null && (bools.ContainsKey(state.name) || state.length > 0 && stateTime >= state.length - 1e-4))
                    next = states[0];
                if (next != null)
                    Enter(next);
            }
            foreach (StateMachineBehaviour b in state.behaviours)
                Host.Safe(() => b.OnStateUpdate(this, default, 0));
            stateTime += Time.deltaTime;
            while (nextEvent < state.events.Count && state.events[nextEvent].time <= stateTime + 1e-4)
                gameObject.SendMessage(state.events[nextEvent++].method);
        }

        private void Enter(AnimatorState next)
        {
            if (state != null)
                foreach (StateMachineBehaviour b in state.behaviours)
                    Host.Safe(() => b.OnStateExit(this, default, 0));
            state = next;
            stateTime = 0;
            nextEvent = 0;
            foreach (StateMachineBehaviour b in state.behaviours)
                Host.Safe(() => b.OnStateEnter(this, default, 0));
        }
    }
}
