// Stand-in for the engine's cutscene player (Timeline), UI, text (TextMesh Pro) and camera
// (Cinemachine) packages, not those packages: the members the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Playables
{
    /// <summary>
    /// Plays signals the host added: each fires once when the director's scaled time reaches it.
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        public bool playOnAwake;
        private readonly List<(float time, Action action)> signals = new List<(float, Action)>();
        private double elapsed = -1;
        private int next;

        public void AddSignal(float time, Action action) => signals.Add((time, action));

        public void Play()
        {
            elapsed = 0;
            next = 0;
        }

        private void Awake()
        {
            if (playOnAwake)
                Play();
        }

        internal void Tick()
        {
            if (elapsed < 0)
                return;
            while (next < signals.Count && signals[next].time <= elapsed + 1e-4)
                Host.Safe(signals[next++].action);
            elapsed += Time.deltaTime;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Action onClick;

        public void Click()
        {
            if (gameObject.activeInHierarchy)
                Host.Safe(onClick);
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public T GetCinemachineComponent<T>() where T : class => GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : Behaviour
    {
        public float m_AmplitudeGain;
    }
}
