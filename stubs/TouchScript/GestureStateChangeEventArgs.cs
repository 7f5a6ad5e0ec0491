// Stand-in for TouchScript's GestureStateChangeEventArgs: the state a gesture moved to.
using System;
using TouchScript.Gestures;

namespace TouchScript.Events
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        internal GestureStateChangeEventArgs(Gesture.GestureState state)
        {
            State = state;
        }

        public Gesture.GestureState State { get; private set; }
    }
}
