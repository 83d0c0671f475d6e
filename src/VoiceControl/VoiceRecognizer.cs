/*
 * Turns spoken phrases into synthetic MIDI click events. The constructor gives each hotkey a fixed
 * pseudo MIDI address: device 7766, channel 1, and event numbers counting up from 1. It loads a
 * grammar of the distinct voice commands and starts continuous recognition from the default audio
 * device. Every recognized phrase sends a press (127) and a release (0) for each hotkey with that
 * exact command. Shutdown is requested by enqueueing anything into _stop. A timer checks for it
 * every 5 seconds and then disposes the recognizer and itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Speech.Recognition;
using System.Threading;
using System.Windows;

namespace TormeLia.VoiceControl
{
    public class VoiceRecognizer
    {
        SpeechRecognitionEngine _recognizer = null;
        public readonly ConcurrentQueue<string> _commands = new ConcurrentQueue<string>();
        /// <summary>
        /// Only the count matters: any queued value requests shutdown at the next timer tick.
        /// </summary>
        public readonly ConcurrentQueue<bool> _stop = new ConcurrentQueue<bool>();
        private System.Threading.Timer stopTimer = null;
        private List<GlobalHotkey> hotkeys = new List<GlobalHotkey>();

        public VoiceRecognizer(List<GlobalHotkey> hotkeys)
        {
            // custom MIDI to voice commands
            int midiEvent = 1;
            // Collects each phrase once for the grammar. Hotkeys sharing a phrase still all fire,
            // because SpeechRecognized checks every hotkey.
            List<string> usedVoiceCommands = new List<string>();
            foreach (GlobalHotkey hotkey in hotkeys)
            {
                if (!usedVoiceCommands.Contains(hotkey.voiceCommand))
                {
                    usedVoiceCommands.Add(hotkey.voiceCommand);
                }
                hotkey.midiDeviceId = 7766;
                hotkey.midiChannel = 1;
                // Numbering follows list order. For three hotkeys the events are 1, 2 and 3, so
                // reordering the list changes the mapping.
                hotkey.midiEvent = midiEvent++;
                hotkey.midiEncoder = MidiEncoderType.CLICK;
                this.hotkeys.Add(hotkey);
            }

            // start up voice recognizer
            _recognizer = new SpeechRecognitionEngine();
            _recognizer.RequestRecognizerUpdate();

            Grammar customGrammar = new Grammar(new GrammarBuilder(new Choices(usedVoiceCommands.ToArray())));
            customGrammar.Name = "AAO Grammar";
            _recognizer.LoadGrammar(customGrammar);

            _recognizer.RequestRecognizerUpdate();
            _recognizer.SpeechRecognized +=
              new EventHandler<SpeechRecognizedEventArgs>(_recognizer_SpeechRecognized);

            _recognizer.SetInputToDefaultAudioDevice();
            // Multiple mode keeps recognizing after each phrase instead of stopping after the
            // first.
            _recognizer.RecognizeAsync(RecognizeMode.Multiple);

            var autoResetEvent = new AutoResetEvent(false);
            // The first check runs after 5000 ms and then every 5000 ms, so a stop request takes
            // up to about 5 seconds to act.
            stopTimer = new Timer(StopTimer_Tick, autoResetEvent, 5000, 5000);
        }

        public void StopTimer_Tick(Object sender)
        {
            if (_stop.Count > 0)
            {
                try
                {
                    // Clearing the hotkeys stops any late recognition from sending events.
                    // Exceptions while disposing are swallowed.
                    hotkeys.Clear();
                    _recognizer.Dispose();
                    stopTimer.Dispose();
                }
                catch
                {
                }
            }
        }

        void _recognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            foreach (GlobalHotkey hotkey in hotkeys)
            {
                // Exact, case-sensitive comparison with the recognized text.
                if (e.Result.Text.Equals(hotkey.voiceCommand))
                {
                    // Value 127 followed by 0 forms one press and release, matching the CLICK
                    // encoder set in the constructor.
                    MainWindow.Instance.EnqueueMIDIEvent(new VoiceEvent(hotkey.midiDeviceId, hotkey.midiChannel, hotkey.midiEvent, 127));
                    MainWindow.Instance.EnqueueMIDIEvent(new VoiceEvent(hotkey.midiDeviceId, hotkey.midiChannel, hotkey.midiEvent, 0));
                }
            }
        }
    }
}
