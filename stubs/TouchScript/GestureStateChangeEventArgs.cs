// Stand-in for TouchScript's GestureStateChangeEventArgs: the state a gesture moved to, and from.
using System;
using TouchScript.Gestures;

namespace TouchScript.Events
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        internal GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState)
        {
            State = state;
            PreviousState = previousState;
        }

        public Gesture.GestureState State { get; private set; }

        public Gesture.GestureState PreviousState { get; private set; }
    }
}
