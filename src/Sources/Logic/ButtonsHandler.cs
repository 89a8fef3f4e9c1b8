/*
 * Polls the keyboard and turns keys into Buttons values sent through four callbacks. FixedUpdate
 * reports held W, A, S and D as movement through onActiveButton each physics step. Update reports
 * held E, key presses and releases, and W, A, S, D presses for a mini game, once per frame.
 */
using System;
using UnityEngine;

namespace Sources.Logic
{
    public class ButtonsHandler : MonoBehaviour
    {
        public enum Buttons
        { 
            Up, 
            Left,
            Down,
            Right,
            Use,
            UpLeft,
            UpRight,
            DownLeft,
            DownRight,
            Break,
            Do,
        }

        /// <summary>
        /// These are public delegate fields, not events, so assigning with = replaces every earlier
        /// handler; subscribe with +=.
        /// </summary>
        public Action<Buttons> onActiveButton;
        public Action<Buttons> onPressedButton;
        public Action<Buttons> onReleasedButton;

        public Action<Buttons> onMiniGameButtonPressed;

        private void FixedUpdate()
        {
            // Diagonal pairs are tested first and each returns, so only one diagonal is sent per
            // step; with W, A and D held, UpLeft wins by order.
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.A))
            {
                onActiveButton?.Invoke(Buttons.UpLeft);
                return;
            }
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D))
            {
                onActiveButton?.Invoke(Buttons.UpRight);
                return;
            }
            if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A))
            {
                onActiveButton?.Invoke(Buttons.DownLeft);
                return;
            }
            if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
            {
                onActiveButton?.Invoke(Buttons.DownRight);
                return;
            }

            // Single keys are not exclusive: holding W and S sends Up then Down in the same step,
            // and A with D sends Left then Right.
            if (Input.GetKey(KeyCode.W))
            {
                onActiveButton?.Invoke(Buttons.Up);
            }
            if (Input.GetKey(KeyCode.S))
            {
                onActiveButton?.Invoke(Buttons.Down);
            }
            if (Input.GetKey(KeyCode.A))
            {
                onActiveButton?.Invoke(Buttons.Left);
            }
            if (Input.GetKey(KeyCode.D))
            {
                onActiveButton?.Invoke(Buttons.Right);
            }
        }

        private void Update()
        {
            // E is sent on onActiveButton every frame while held, unlike movement keys, which are
            // polled per physics step.
            if (Input.GetKey(KeyCode.E))
            {
                onActiveButton?.Invoke(Buttons.Use);
            }
            // A and D raise onPressedButton here and onMiniGameButtonPressed below, so both
            // callbacks get the same press in one frame.
            if (Input.GetKeyDown(KeyCode.A))
            {
                onPressedButton?.Invoke(Buttons.Left);
            }
            // F sends Do once, on its down frame, to both onActiveButton and onPressedButton; its
            // release is sent at the end.
            if (Input.GetKeyDown(KeyCode.F))
            {
                onActiveButton?.Invoke(Buttons.Do);
                onPressedButton?.Invoke(Buttons.Do);
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                onPressedButton?.Invoke(Buttons.Right);
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                onPressedButton?.Invoke(Buttons.Use);
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                onPressedButton?.Invoke(Buttons.Break);
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                onReleasedButton?.Invoke(Buttons.Left);
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                onReleasedButton?.Invoke(Buttons.Right);
            }
            if (Input.GetKeyUp(KeyCode.E))
            {
                onReleasedButton?.Invoke(Buttons.Use);
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                onMiniGameButtonPressed?.Invoke(Buttons.Up);
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                onMiniGameButtonPressed?.Invoke(Buttons.Left);
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                onMiniGameButtonPressed?.Invoke(Buttons.Down);
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                onMiniGameButtonPressed?.Invoke(Buttons.Right);
            }

            if (Input.GetKeyUp(KeyCode.F))
            {
                onReleasedButton?.Invoke(Buttons.Do);
            }
        }
    }
}
