// Stand-in for Unity's Animator, its controller asset and StateMachineBehaviour. The host builds the
// state graph that an animator-controller asset would hold (AddState, AddTransition); each frame the
// animator enters its default state, takes the first transition that holds (Any-state ones first)
// or updates the current state. A trigger stays set until a transition uses it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        class State { public string name; public StateMachineBehaviour behaviour; }
        class Transition { public string from, to, trigger; public Func<Animator, bool> when; public float exitTime; }

        List<State> states = new List<State>();
        List<Transition> transitions = new List<Transition>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        HashSet<string> triggers = new HashSet<string>();
        State current;
        float timeInState;

        /// <summary>Name of the state the animator is in (host-side, for printing and tests).</summary>
        public string CurrentState => current?.name;

        /// <summary>Host: adds a state; the first one added is the default.</summary>
        public void AddState(string name, StateMachineBehaviour behaviour = null) => states.Add(new State { name = name, behaviour = behaviour });

        /// <summary>Host: adds a transition from a state (or "Any") that needs the trigger, the condition and the exit time it is given.</summary>
        public void AddTransition(string from, string to, string trigger = null, Func<Animator, bool> when = null, float exitTime = -1) =>
            transitions.Add(new Transition { from = from, to = to, trigger = trigger, when = when, exitTime = exitTime });

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) { triggers.Add(name); }

        internal void Tick()
        {
            if (current == null)
            {
                if (states.Count == 0) return;
                Enter(states[0]);
                return;
            }
            foreach (Transition t in transitions.Where(t => t.from == "Any").Concat(transitions.Where(t => t.from == current.name)))
            {
                if (t.from == "Any" && t.to == current.name) continue;
                if (t.trigger != null && !triggers.Contains(t.trigger)) continue;
                if (t.when != null && !t.when(this)) continue;
                if (t.exitTime >= 0 && timeInState < t.exitTime) continue;
                if (t.trigger != null) triggers.Remove(t.trigger);
                current.behaviour?.OnStateExit(this, default, 0);
                Enter(states.First(s => s.name == t.to));
                return;
            }
            timeInState += Time.deltaTime;
            current.behaviour?.OnStateUpdate(this, default, 0);
        }

        void Enter(State s)
        {
            current = s;
            timeInState = 0;
            s.behaviour?.OnStateEnter(this, default, 0);
        }

        internal override Component CloneFor(GameObject owner)
        {
            var a = (Animator)base.CloneFor(owner);
            a.states = states.Select(s => new State { name = s.name, behaviour = (StateMachineBehaviour)s.behaviour?.ShallowCopy() }).ToList();
            a.floats = new Dictionary<string, float>(floats);
            a.bools = new Dictionary<string, bool>(bools);
            a.triggers = new HashSet<string>();
            a.current = null;
            return a;
        }
    }
}
