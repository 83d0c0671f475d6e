/*
 * Shows every voice that System.Speech can use as a tree of details, and edits the push-to-talk
 * release delay with the mouse wheel. On load it also reads the OneCore voice token names and
 * removes those already visible as installed voices. If any remain and the process runs as
 * administrator, the button opening CopyWinRTVoices for them is enabled.
 * GetSpeechRegistryEntriesFromOneCore lists the OneCore token names.
 * CopySpeechRegistryEntryFromOneCore copies every OneCore token that is missing from the SAPI
 * branch and returns the copied names. Both helpers report an exception as an "Error: " entry
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Speech.Synthesis;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace TormeLia.VoiceControl
{
    public partial class TtsVoiceList : Window
    {
        Definitions profile = Definitions.Instance;

        /// <summary>
        /// OneCore token names not installed as SAPI voices. Set in TtsVoiceList_Loaded and handed
        /// to the copy dialog.
        /// </summary>
        List<string> WinRTVoices;

        public TtsVoiceList()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(TtsVoiceList_Loaded);
        }

        private void TtsVoiceList_Loaded(object sender, RoutedEventArgs e)
        {
            // "F0" formats without decimals, so a delay of 500 shows as "500".
            tbDelay.Text = profile.PttReleaseDelay.ToString("F0");

            tvVoices.Items.Clear();
            List<string> allVoices = new List<string>();
            // The synthesizer is used only to enumerate voices, and the using block disposes it
            // afterwards.
            using (SpeechSynthesizer synth = new SpeechSynthesizer())
            {
                foreach (InstalledVoice voice in synth.GetInstalledVoices())
                {
                    VoiceInfo info = voice.VoiceInfo;
                    TreeViewItem _item = new TreeViewItem();
                    _item.Header = info.Name;

                    TreeViewItem _child = new TreeViewItem();
                    // Token ids starting with MSTTS_V110 are labelled as converted WinRT voices;
                    // every other id is labelled SAPI.
                    if (info.Id.StartsWith("MSTTS_V110"))
                    {
                        _child.Header = "WinRT (converted)";
                    }
                    else
                    {
                        _child.Header = "SAPI";
                    }
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    // The null-conditional leaves only the label text when Culture is null.
                    _child.Header = "Culture:       " + info.Culture?.ToString();
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    _child.Header = "Age:           " + info.Age.ToString();
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    _child.Header = "Gender:        " + info.Gender.ToString();
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    _child.Header = "Description:   " + info.Description;
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    _child.Header = "ID:            " + info.Id;
                    // Ids, not display names, are collected because they are compared with OneCore
                    // subkey names below.
                    allVoices.Add(info.Id);
                    _item.Items.Add(_child);

                    _child = new TreeViewItem();
                    if (info.SupportedAudioFormats.Count > 0)
                    {
                        string formats = "";
                        foreach (System.Speech.AudioFormat.SpeechAudioFormatInfo fmt in info.SupportedAudioFormats)
                        {
                            // Each supported encoding ends with a newline, so a voice with two
                            // formats shows two lines.
                            formats += string.Format("{0}\n",
                                fmt.EncodingFormat.ToString());
                        }
                        _child.Header = "Audio formats: " + formats;
                    }
                    else
                    {
                        _child.Header = "No supported audio formats found";
                    }
                    _item.Items.Add(_child);

                    tvVoices.Items.Add(_item);
                }
                tvVoices.Items.SortDescriptions.Clear();
                // Sorts the top-level voice nodes alphabetically by their header, the voice name.
                tvVoices.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));

            }

            // WinRT voices, which aren't visible as SAPI voices, can be determined by checking the "OneCore" registry branch after all visible SAPI voices were rendered.
            // Clicking "Allow usage of WinRT voices in legacy apps like AxisAndOhs" copies the OneCore registry entry into the regular folder, making those voices available for SAPI 
            WinRTVoices = GetSpeechRegistryEntriesFromOneCore();
            // Removing the ids already visible to SAPI leaves only the tokens that copying could
            // add.
            foreach (string SAPIvoice in allVoices)
            {
                if (WinRTVoices.Contains(SAPIvoice))
                {
                    WinRTVoices.Remove(SAPIvoice);
                }
            }

            // The button stays usable only when both hold: administrator rights, which the HKLM
            // write needs, and at least one voice left to copy.
            if (!Definitions.IsAdministrator() || WinRTVoices.Count == 0)
            {
                bHack.IsEnabled = false;
            }
        }

        private void OnItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only voice nodes have child items, so right-clicking a detail line copies nothing. A
            // voice node's header is its name.
            if (sender is TreeViewItem && ((TreeViewItem)sender).Items.Count > 0)
            {
                Clipboard.SetText(((TreeViewItem)sender).Header.ToString());
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TbDelay_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event moves one 100 step regardless of its magnitude; a positive delta
            // raises the delay and zero or negative lowers it.
            if (e.Delta > 0)
            {
                profile.PttReleaseDelay += 100;
                if (profile.PttReleaseDelay > 3000)
                {
                    // Upper clamp. For example, 2950 + 100 = 3050 becomes 3000.
                    profile.PttReleaseDelay = 3000;
                }
            }
            else
            {
                profile.PttReleaseDelay -= 100;
                if (profile.PttReleaseDelay < 100)
                {
                    // Lower clamp. For example, 150 - 100 = 50 becomes 100.
                    profile.PttReleaseDelay = 100;
                }
            }

            tbDelay.Text = profile.PttReleaseDelay.ToString("F0");
        }

        #region Hack! - manually creates a new registry key for the WinRT voice, so that SAPI recognizes it

        public List<string> GetSpeechRegistryEntriesFromOneCore()
        {
            List<string> entries = new List<string>();

            try
            {
                // A missing OneCore branch returns null here and yields an empty list.
                using (RegistryKey keyOneCore = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Speech_OneCore\Voices\Tokens"))
                {
                    if (keyOneCore != null)
                    {
                        foreach (string subKeyName in keyOneCore.GetSubKeyNames())
                        {
                            entries.Add(subKeyName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is returned as a single "Error: ..." entry after any names already
                // read, so callers get a list instead of an exception.
                entries.Add("Error: " + ex.Message);
                return entries;
            }

            return entries;
        }
        public List<string> CopySpeechRegistryEntryFromOneCore()
        {
            List<string> entries = new List<string>();

            try
            {
                // Unlike the dialog's version, this copies every OneCore token not already present
                // under SAPI, without a selection.
                using (RegistryKey keyOneCore = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Speech_OneCore\Voices\Tokens"))
                using (RegistryKey keySp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Speech\Voices\Tokens", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
                {
                    if (keyOneCore != null)
                    {
                        foreach (string subKeyName in keyOneCore.GetSubKeyNames())
                        {
                            if (keySp.OpenSubKey(subKeyName) == null)
                            {
                                Microsoft.Win32.RegistryKey newKey = keySp.CreateSubKey(subKeyName); // copy this key
                                foreach (string valueKeyName in keyOneCore.OpenSubKey(subKeyName).GetValueNames())
                                {
                                    object value = keyOneCore.OpenSubKey(subKeyName).GetValue(valueKeyName);
                                    if (value is string)
                                    {
                                        // Case-sensitive rewrite, as in CopyWinRTVoices; other
                                        // string values pass through unchanged.
                                        value = (value as string).Replace(@"C:\WINDOWS", @"%windir%");
                                    }
                                    RegistryValueKind valueKind = keyOneCore.OpenSubKey(subKeyName).GetValueKind(valueKeyName);
                                    newKey.SetValue(valueKeyName, value, valueKind);
                                }

                                // subkeys
                                foreach (string subSubKeyName in keyOneCore.OpenSubKey(subKeyName).GetSubKeyNames())
                                {
                                    Microsoft.Win32.RegistryKey newSubKey = newKey.CreateSubKey(subSubKeyName);
                                    foreach (string subSubValueKeyName in keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValueNames())
                                    {
                                        object subValue = keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValue(subSubValueKeyName);
                                        RegistryValueKind valueKind = keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValueKind(subSubValueKeyName);
                                        // SayAsSupport values are left out of copied subkeys.
                                        if (subSubValueKeyName != "SayAsSupport")
                                        {
                                            newSubKey.SetValue(subSubValueKeyName, subValue, valueKind);
                                        }
                                    }
                                }
                                // A name is added only after its values and subkeys were written.
                                // After an exception, the list holds the finished names plus the
                                // error text.
                                entries.Add(subKeyName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                entries.Add("Error: " + ex.Message);
                return entries;
            }

            return entries;
        }

        #endregion

        private void bHack_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the copy dialog closes, with this window as its owner.
            CopyWinRTVoices copyWinRTVoices = new CopyWinRTVoices(WinRTVoices);
            copyWinRTVoices.Owner = this;
            copyWinRTVoices.ShowDialog();
        }
    }
}
