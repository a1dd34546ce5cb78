// Stand-in for the Unity engine's Animator, written from what the game's scripts call: parameters
// per instance, and a small controller of states and transitions that the host builds in place of
// an animation asset. Nothing is animated; only the state machine runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorConditionMode { If, IfNot, Less }

    public class AnimatorController : Object
    {
        internal class TransitionRule
        {
            public string from, to, parameter;
            public AnimatorConditionMode mode;
            public float threshold, exit_time;
        }

        internal readonly Dictionary<string, float> defaults = new Dictionary<string, float>();
        internal readonly HashSet<string> triggers = new HashSet<string>();
        internal readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        internal readonly List<TransitionRule> transitions = new List<TransitionRule>();
        internal string first_state;

        /// <summary>The first state added is the default one.</summary>
        public AnimatorController State(string name, string tag = "")
        {
            first_state ??= name;
            tags[name] = tag;
            return this;
        }

        public AnimatorController Parameter(string name, float value)
        {
            defaults[name] = value;
            return this;
        }

        public AnimatorController Trigger(string name)
        {
            triggers.Add(name);
            return this;
        }

        /// <summary>From null is any state. The transition needs exitTime seconds in the state (0: none) and, with a parameter, its condition.</summary>
        public AnimatorController Transition(string from, string to, float exitTime, string parameter = null, AnimatorConditionMode mode = AnimatorConditionMode.If, float threshold = 0)
        {
            transitions.Add(new TransitionRule { from = from, to = to, exit_time = exitTime, parameter = parameter, mode = mode, threshold = threshold });
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name, tag;

        internal AnimatorStateInfo(string name, string tag) { this.name = name; this.tag = tag; }

        public bool IsName(string name) => this.name == name;
        public bool IsTag(string tag) => this.tag == tag;
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        public float speed = 1f;
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        string state;
        float state_time;

        /// <summary>As in Unity, an animator that is enabled again starts over from its defaults.</summary>
        internal override void engine_enable()
        {
            values.Clear();
            if (controller != null)
            {
                foreach (var p in controller.defaults)
                {
                    values[p.Key] = p.Value;
                }
                state = controller.first_state;
            }
            state_time = 0;
        }

        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
        public void SetFloat(string name, float value) => values[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);
        public void SetInteger(string name, int value) => values[name] = value;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public void SetTrigger(string name) => values[name] = 1;
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1 : 0;
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(state, state != null && controller.tags.TryGetValue(state, out var tag) ? tag : "");

        /// <summary>One transition at most per update; a trigger is used up by the transition it fires.</summary>
        internal void step(float dt)
        {
            if (controller == null || state == null)
            {
                return;
            }
            state_time += dt * speed;
            foreach (var t in controller.transitions)
            {
                if ((t.from == null ? t.to != state : t.from == state) && state_time >= t.exit_time && holds(t))
                {
                    if (t.parameter != null && controller.triggers.Contains(t.parameter))
                    {
                        values[t.parameter] = 0;
                    }
                    state = t.to;
                    state_time = 0;
                    return;
                }
            }
        }

        bool holds(AnimatorController.TransitionRule t)
        {
            if (t.parameter == null)
            {
                return true;
            }
            float v = GetFloat(t.parameter);
            switch (t.mode)
            {
                case AnimatorConditionMode.If: return v != 0;
                case AnimatorConditionMode.IfNot: return v == 0;
                default: return v < t.threshold;
            }
        }
    }
}
