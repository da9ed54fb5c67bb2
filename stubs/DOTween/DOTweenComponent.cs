// Stand-in for DOTween's hidden "[DOTween]" runner object: each frame it steps the tweens and runs the callbacks
// the plug-in stand-ins (billing, web view, sign-in, share) answer on a later frame. Its state is dropped on Engine.Resetting.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static List<Action> later = new List<Action>();

        static DOTweenComponent() => Engine.Resetting += () => { instance = null; later.Clear(); };

        /// <summary>Makes sure the runner exists (a DontDestroyOnLoad object, created on demand).</summary>
        internal static void Ensure()
        {
            if (instance != null) return;
            var go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>Runs the action on a later frame (a plug-in's answer arriving from the device).</summary>
        internal static void Later(Action action)
        {
            Ensure();
            later.Add(action);
        }

        void Update()
        {
            DOTween.Step(Time.deltaTime);
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action action in due) Engine.Safe(action);
        }
    }
}
