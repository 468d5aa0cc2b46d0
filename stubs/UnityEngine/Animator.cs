// Stand-in for the Unity engine (UnityEngine), written for this project: an Animator that plays the clips the start defines and sends their events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An event of a clip: the method sent by name at a time into the clip.</summary>
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>
    /// A state of the controller, playing one clip. It is entered by its trigger, by its bool turning
    /// true, or by Play(name); a clip that does not loop goes on to the next state when it ends.
    /// </summary>
    public sealed class AnimatorState
    {
        public string name;
        public float length = 1;
        public bool loop;
        public string trigger;
        public string boolName;
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public sealed class RuntimeAnimatorController : Object
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        public string defaultState;
    }

    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private AnimatorState current;
        private float stateTime;
        private float firedUpTo;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;

        /// <summary>Name of the state playing now, or null.</summary>
        public string CurrentStateName => current?.name;

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetTrigger(string name)
        {
            // A state that is already playing is not restarted by its own trigger.
            var s = runtimeAnimatorController?.states.FirstOrDefault(x => x.trigger == name);
            if (s != null && s != current) Enter(s);
        }

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            bools[name] = value;
            if (old == value || runtimeAnimatorController == null) return;
            if (value)
            {
                var s = runtimeAnimatorController.states.FirstOrDefault(x => x.boolName == name);
                if (s != null) Enter(s);
            }
            else if (current != null && current.boolName == name) Enter(Resting(current));
        }

        public void Play(string stateName) => Play(stateName, 0, 0);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var s = runtimeAnimatorController?.states.FirstOrDefault(x => x.name == stateName);
            if (s == null) return;
            Enter(s);
            stateTime = firedUpTo = normalizedTime * s.length;
            if (normalizedTime == 0) firedUpTo = -1e-6f;
        }

        /// <summary>Where a state goes when it ends or its bool turns false: a state whose bool is set, else its next, else the default.</summary>
        private AnimatorState Resting(AnimatorState from)
        {
            var c = runtimeAnimatorController;
            return c.states.FirstOrDefault(x => x.boolName != null && x != from && GetBool(x.boolName))
                ?? c.states.FirstOrDefault(x => from?.next != null && x.name == from.next)
                ?? c.states.FirstOrDefault(x => x.name == c.defaultState);
        }

        private void Enter(AnimatorState s)
        {
            current = s;
            stateTime = 0;
            firedUpTo = -1e-6f;
        }

        /// <summary>Back to the default state with cleared parameters, as when the object is enabled.</summary>
        internal void Rebind()
        {
            bools.Clear();
            current = runtimeAnimatorController?.states.FirstOrDefault(x => x.name == runtimeAnimatorController.defaultState);
            stateTime = 0;
            firedUpTo = -1e-6f;
        }

        internal void Tick(float dt)
        {
            if (!enabled || current == null || speed <= 0 || destroyed) return;
            stateTime += dt * speed;
            for (int guard = 0; guard < 100 && current != null; guard++)
            {
                var s = current;
                float end = System.Math.Min(stateTime, s.length);
                foreach (var e in s.events.ToArray())
                    if (e.time > firedUpTo && e.time <= end)
                    {
                        Send(e.functionName);
                        if (current != s || destroyed || !gameObject.activeInHierarchy) return;
                    }
                firedUpTo = end;
                if (stateTime < s.length) return;
                if (s.loop)
                {
                    stateTime -= s.length;
                    firedUpTo = -1e-6f;
                    if (s.length <= 0) return;
                }
                else
                {
                    float rest = stateTime - s.length;
                    var next = Resting(s);
                    if (next == null || next == s) { stateTime = s.length; return; }
                    Enter(next);
                    stateTime = rest;
                }
            }
        }

        private void Send(string method)
        {
            foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                mb.SendMessageByName(method);
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            var s = (Animator)source;
            runtimeAnimatorController = s.runtimeAnimatorController;
            speed = s.speed;
        }
    }
}
