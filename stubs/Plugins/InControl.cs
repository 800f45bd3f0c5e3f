// Stand-in for the InControl plug-in (game controllers): one connected controller whose controls are
// read from the host's input under InControl's control names (axes LeftStickX and LeftStickY, buttons
// Action1..Action3 at 1 pressed, 0 released). An action follows its bound controls once a frame, at its
// first read. Only the members the project's PlayerActions and DataControl use, and the binding calls.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
    public enum InputControlType { LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, Action1, Action2, Action3 }

    public class PlayerAction
    {
        readonly List<InputControlType> bindings = new List<InputControlType>();
        int frame = -1;
        float value;
        bool isPressed, wasReleased;

        public void AddDefaultBinding(InputControlType control) => bindings.Add(control);

        public float Value { get { Follow(); return value; } }
        public bool IsPressed { get { Follow(); return isPressed; } }
        /// <summary>True only in the frame the action goes up.</summary>
        public bool WasReleased { get { Follow(); return wasReleased; } }

        /// <summary>Takes the strongest of the bound controls, once a frame.</summary>
        void Follow()
        {
            if (frame == Time.frameCount) return;
            frame = Time.frameCount;
            value = 0;
            foreach (var control in bindings) value = Mathf.Max(value, Read(control));
            wasReleased = isPressed && value <= 0;
            isPressed = value > 0;
        }

        static float Read(InputControlType control)
        {
            switch (control)
            {
                case InputControlType.LeftStickLeft: return -Input.GetAxis("LeftStickX");
                case InputControlType.LeftStickRight: return Input.GetAxis("LeftStickX");
                case InputControlType.LeftStickDown: return -Input.GetAxis("LeftStickY");
                case InputControlType.LeftStickUp: return Input.GetAxis("LeftStickY");
                default: return Input.GetAxis(control.ToString());
            }
        }
    }

    /// <summary>A stick made of its four directions' actions.</summary>
    public class PlayerTwoAxisAction
    {
        readonly PlayerAction negativeX, positiveX, negativeY, positiveY;

        internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            this.negativeX = negativeX; this.positiveX = positiveX; this.negativeY = negativeY; this.positiveY = positiveY;
        }

        public float X => positiveX.Value - negativeX.Value;
        public float Y => positiveY.Value - negativeY.Value;
    }

    /// <summary>A set of actions. Saved bindings are not kept here, so Load reads nothing.</summary>
    public abstract class PlayerActionSet
    {
        protected PlayerAction CreatePlayerAction(string name) => new PlayerAction();

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
            => new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);

        public void Load(string data) { }
    }
}
