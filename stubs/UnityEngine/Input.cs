// Stand-in for the Unity engine: Input (keys, mouse buttons, axes, mouse position) and Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        // The smoothed Horizontal and Vertical axes, as the default input manager keeps them.
        static float horizontal, vertical;

        // Screen pixels, origin bottom left; the host moves it.
        public static Vector3 mousePosition { get; set; }

        // Host: the key is down from the next frame until Release.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            pressed.Remove(key);
        }

        internal static void BeginFrame()
        {
            held = new HashSet<KeyCode>(pressed);
            horizontal = Suavizar(horizontal, Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow));
            vertical = Suavizar(vertical, Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow));
        }

        // Sensitivity and gravity 3 units a second; snap: a reversed key starts from 0.
        static float Suavizar(float valor, float alvo)
        {
            if (alvo * valor < 0)
            {
                valor = 0;
            }
            float passo = 3f * Time.deltaTime;
            return Math.Abs(alvo - valor) <= passo ? alvo : valor + Math.Sign(alvo - valor) * passo;
        }

        internal static void EndFrame()
        {
            previous = held;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !previous.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !held.Contains(key) && previous.Contains(key);
        }

        // Smoothed like Unity's: from the keys toward -1/0/1 over a third of a second; the scroll
        // wheel has no source here and stays 0.
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal":
                    return horizontal;
                case "Vertical":
                    return vertical;
                case "Mouse ScrollWheel":
                    return 0f;
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        static float Axis(KeyCode a, KeyCode b)
        {
            return GetKey(a) || GetKey(b) ? 1f : 0f;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }
}
