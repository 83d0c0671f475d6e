/*
 * Starts the global keyboard hook once the window is loaded and sends every key action to a
 * GlobalHotkey collector, whose key text is shown in tbKeys after each press and after Clear.
 * Closing the window removes the handler again. OK turns the collected modifiers and keys into one
 * script command string for OnInputComplete, then closes the window.
 */
using System;
using System.Windows;
using TormeLia.Helpers;

namespace TormeLia.Scripting
{
    /// <summary>
    /// Captures keys from the keyboard hook and reports them as script commands: every
    /// modifier and key pressed with (VKD:make-break-vk), then released in reverse order with
    /// (VKU:make-break-vk).
    /// </summary>
    public partial class VKeyInput : Window
    {
        public delegate void InputComplete(string _args);
        public event InputComplete OnInputComplete;

        /// <summary>
        /// Collects the keys and names them as a button's virtual key does.
        /// </summary>
        private GlobalHotkey input = new GlobalHotkey(true);

        public VKeyInput()
        {
            InitializeComponent();
            Loaded += VKeyInput_Loaded;
            Closed += VKeyInput_Closed;
        }

        private void VKeyInput_Loaded(object sender, RoutedEventArgs e)
        {
            KeyboardHook.Start();
            // Subscribing after Start means no handler is attached before the window is on screen.
            KeyboardHook.OnKeyAction += KeyboardHook_OnKeyAction;
        }

        private void VKeyInput_Closed(object sender, EventArgs e)
        {
            // With the handler removed, later key actions no longer reach the collector of a
            // closed window.
            KeyboardHook.OnKeyAction -= KeyboardHook_OnKeyAction;
        }

        private void KeyboardHook_OnKeyAction(KeyArgs _args)
        {
            // Modifiers are told apart from keys as in AddButton.
            uint key = _args.key;
            // 0x10 and 0x11 and 0xA0 to 0xA5 are the Windows virtual-key codes for Shift, Ctrl and
            // the left and right Shift, Ctrl and Alt keys.
            if ((key >= 0x10 && key <= 0x11) || (key >= 0xA0 && key <= 0xA5) || key == 0x40000)
            {
                input.AddVirtualModifier(_args);
            }
            else
            {
                input.AddVirtualKey(_args);
            }
            tbKeys.Text = input.AssignedVirtualKey;
        }

        private void BClear_Click(object sender, RoutedEventArgs e)
        {
            input.ClearVirtualKey();
            tbKeys.Text = input.AssignedVirtualKey;
        }

        private void BCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BOk_Click(object sender, RoutedEventArgs e)
        {
            // With no key collected or no subscriber nothing is reported, but the window still
            // closes.
            if (input.HasVirtualKey() && OnInputComplete != null)
            {
                string cmd = "";
                foreach (VirtualKey vk in input.GetVirtualModifiers()) cmd += KeyCommand("VKD", vk);
                foreach (VirtualKey vk in input.GetVirtualKeys()) cmd += KeyCommand("VKD", vk);
                // For Ctrl with A this gives VKD Ctrl, VKD A, VKU A, VKU Ctrl: keys are released
                // before the modifiers that were pressed first.
                for (int i = input.GetVirtualKeys().Count - 1; i >= 0; i--) cmd += KeyCommand("VKU", input.GetVirtualKeys()[i]);
                for (int i = input.GetVirtualModifiers().Count - 1; i >= 0; i--) cmd += KeyCommand("VKU", input.GetVirtualModifiers()[i]);
                // Trim drops the leading space that KeyCommand puts before the first command.
                OnInputComplete(cmd.Trim());
            }
            Close();
        }

        private string KeyCommand(string op, VirtualKey vk)
        {
            // The leading space separates the commands once they are concatenated.
            return " (" + op + ":" + vk.makeCode + "-" + vk.breakCode + "-" + vk.vkCode + ")";
        }
    }
}
