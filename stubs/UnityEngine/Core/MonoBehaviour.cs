// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): the base of the scripts. The player
// loop (PlayerLoop.cs) calls the messages a script declares; coroutines and Invoke run here.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal bool m_onEnableCalled;

        /// <summary>Runs the routine up to its first yield now, then on the following frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }

        /// <summary>Starts the method of that name (it returns IEnumerator); StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = PlayerLoop.CallByName(this, methodName) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            Coroutines.Stop(this, routine, null);
        }

        public void StopCoroutine(string methodName) { Coroutines.Stop(this, null, methodName); }

        /// <summary>Calls the method of that name after time seconds.</summary>
        public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time); }

        public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }

        public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
