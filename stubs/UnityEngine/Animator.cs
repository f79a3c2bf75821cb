// Stand-in for Unity's Animator and StateMachineBehaviour: bool parameters, triggers and speed,
// and a plain state machine in which every trigger names a state that plays for one clip length.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: every clip lasts this long in scaled time, divided by speed.</summary>
        public const float ClipLength = 0.5f;
        public float speed = 1f;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        float stateTime;
        bool seenInDefault = true;

        /// <summary>Stand-in only: the state being played, null in the default state.</summary>
        public string playingState { get; private set; }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        /// <summary>Stand-in only: attaches a behaviour to a state; null names the default state.</summary>
        public void AddStateBehaviour(string state, StateMachineBehaviour behaviour)
        {
            string key = state ?? "";
            if (!behaviours.ContainsKey(key)) behaviours[key] = new List<StateMachineBehaviour>();
            behaviours[key].Add(behaviour);
        }

        internal void SeenFromUpdate()
        {
            if (playingState == null) seenInDefault = true;
        }

        // In the default state the first pending trigger starts its state; a state returns to the
        // default one when its clip has played.
        internal void Advance()
        {
            if (playingState != null)
            {
                stateTime += Time.deltaTime * speed;
                if (stateTime >= ClipLength)
                {
                    string finished = playingState;
                    playingState = null;
                    seenInDefault = false;
                    Exit(finished);
                }
            }
            else if (seenInDefault && triggers.Count > 0)
            {
                string next = triggers[0];
                Exit(null);
                triggers.Remove(next);
                playingState = next;
                stateTime = 0;
            }
        }

        void Exit(string state)
        {
            if (behaviours.TryGetValue(state ?? "", out List<StateMachineBehaviour> list))
            {
                foreach (StateMachineBehaviour b in list) b.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
        }
    }
}
