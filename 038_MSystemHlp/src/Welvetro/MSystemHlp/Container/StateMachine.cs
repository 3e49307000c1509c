namespace Welvetro.MSystemHlp.Container
{
    /// <summary>
    /// A state machine over the states TState: Transition moves it to the next state and reports
    /// the step and the new state through the two debug-out hooks.
    /// </summary>
    public abstract class StateMachine<TState> where TState : struct
    {
        private readonly object sync = new object();
        private TState state;

        public TState CurrentState
        {
            get
            {
                lock (sync)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// Moves to next and returns the state left.
        /// </summary>
        public TState Transition(TState next)
        {
            TState last;
            lock (sync)
            {
                last = state;
                state = next;
            }
            TransitionDebugOut(last + " -> " + next);
            StateDebugOut(next.ToString());
            return last;
        }

        public virtual void TransitionDebugOut(string str)
        {
        }

        public virtual void StateDebugOut(string str)
        {
        }

        protected void DebugOutMethodStarted(string method, string str)
        {
            OutputHelper.WriteLine(method + " " + str);
        }
    }
}
