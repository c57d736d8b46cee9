// Stands in for the Unity engine: the coroutine types YieldInstruction, Coroutine and WaitForSeconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal string _name;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal float _wakeAt;
        internal int _frame;
        internal Coroutine _waitFor;
        internal bool _done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }
}
