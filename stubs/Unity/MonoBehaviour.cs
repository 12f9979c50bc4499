// Stand-in for the Unity engine: MonoBehaviour life cycle state, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _on, _started;

        internal void Sync()
        {
            if (_dead || Host._building) return;
            if (!_go.activeInHierarchy)
            {
                Host.StopAll(this);
                if (_on)
                {
                    _on = false;
                    Host.Call(this, "OnDisable");
                }
                return;
            }
            if (!_awoken)
            {
                _awoken = true;
                Host._behaviours.Add(this);
                Host.Call(this, "Awake");
                if (_dead || !_go.activeInHierarchy) return;
            }
            if (_on != _off) return;
            _on = !_off;
            Host.Call(this, _on ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!_go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host._coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host._coroutines)
                if (c._owner == this && c._routine == routine) c._done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal bool _done;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        int _frame;
        float _until;
        Coroutine _waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
            _stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (_wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= _frame) return false;
            switch (_wait)
            {
                case WaitForSeconds _: return Time.time >= _until;
                case Coroutine c: return c._done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal void Step()
        {
            while (!_done)
            {
                var top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _done = true;
                    return;
                }
                if (_done) return;
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count > 0) continue;
                    _done = true;
                    var w = _waiter;
                    if (w != null && !w._done && w._wait == this) w.Step();
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = y;
                _frame = Time.frameCount;
                if (y is WaitForSeconds s) _until = Time.time + s._seconds;
                if (y is Coroutine c) c._waiter = this;
                return;
            }
        }
    }
}
