/*
 * Shows the voice token names passed in and, after confirmation, copies the selected ones from the
 * OneCore voice token branch of HKLM into the SAPI token branch. For each selected OneCore token
 * with no same-named SAPI token, the copy creates the key and copies its values, rewriting
 * "C:\WINDOWS" in string values as "%windir%". It then copies one level of subkeys, leaving out
 * SayAsSupport values. Any exception stops the copy silently. Keys already written stay, and the
 * "Done" message appears regardless.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using System.Security.AccessControl;
namespace TormeLia.VoiceControl
{
    public partial class CopyWinRTVoices : Window
    {
        Definitions profile = Definitions.Instance;
        /// <summary>
        /// Filled once from the constructor argument; later changes to the caller's list are not
        /// seen here.
        /// </summary>
        List<string> WinRTVoices = new List<string>();

        public CopyWinRTVoices(List<string> winRtVoiceNames)
        {
            InitializeComponent();
            WinRTVoices.AddRange(winRtVoiceNames);

            this.Loaded += new RoutedEventHandler(CopyWinRTVoices_Loaded);
        }

        private void CopyWinRTVoices_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first keeps a repeated Loaded from listing voices twice.
            lbVoices.Items.Clear();
            foreach (string voice in WinRTVoices)
            {
                lbVoices.Items.Add(voice);
            }
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #region Hack! - manually creates a new registry key for the WinRT voice, so that SAPI recognizes it

        public void CopySpeechRegistryEntryFromOneCore()
        {
            if (lbVoices.SelectedItems == null)
                return;

            List<string> selectedVoices = new List<string>();
            foreach(object item in lbVoices.SelectedItems)
            {
                // The selection is matched against OneCore subkey names by ToString, so list
                // entries must be exact token key names.
                selectedVoices.Add(item.ToString());
            }

            try
            {
                using (RegistryKey keyOneCore = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Speech_OneCore\Voices\Tokens"))
                using (RegistryKey keySp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Speech\Voices\Tokens", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
                {
                    if (keyOneCore != null)
                    {
                        foreach (string subKeyName in keyOneCore.GetSubKeyNames())
                        {
                            if(selectedVoices.Contains(subKeyName.ToString()))
                            {
                                // An existing SAPI token with the same name is skipped, never
                                // overwritten.
                                if (keySp.OpenSubKey(subKeyName) == null)
                                {
                                    Microsoft.Win32.RegistryKey newKey = keySp.CreateSubKey(subKeyName); // copy this key
                                    foreach (string valueKeyName in keyOneCore.OpenSubKey(subKeyName).GetValueNames())
                                    {
                                        object value = keyOneCore.OpenSubKey(subKeyName).GetValue(valueKeyName);
                                        if(value is string)
                                        {
                                            // Replace is case-sensitive. For example,
                                            // "C:\WINDOWS\Speech_OneCore\x" becomes
                                            // "%windir%\Speech_OneCore\x", while "c:\windows\..."
                                            // stays unchanged.
                                            value = (value as string).Replace(@"C:\WINDOWS", @"%windir%");
                                        }
                                        // The source value kind is reused for the copy.
                                        RegistryValueKind valueKind = keyOneCore.OpenSubKey(subKeyName).GetValueKind(valueKeyName);
                                        newKey.SetValue(valueKeyName, value, valueKind);
                                    }

                                    // subkeys
                                    foreach (string subSubKeyName in keyOneCore.OpenSubKey(subKeyName).GetSubKeyNames())
                                    {
                                        // Only one level of subkeys is copied, and anything nested
                                        // deeper in a token is not.
                                        Microsoft.Win32.RegistryKey newSubKey = newKey.CreateSubKey(subSubKeyName);
                                        foreach (string subSubValueKeyName in keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValueNames())
                                        {
                                            object subValue = keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValue(subSubValueKeyName);
                                            RegistryValueKind valueKind = keyOneCore.OpenSubKey(subKeyName).OpenSubKey(subSubKeyName).GetValueKind(subSubValueKeyName);
                                            // SayAsSupport values are deliberately left out of
                                            // every copied subkey.
                                            if (subSubValueKeyName != "SayAsSupport")
                                            {
                                                newSubKey.SetValue(subSubValueKeyName, subValue, valueKind);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        private void bHack_Click(object sender, RoutedEventArgs e)
        {
            if(MessageBox.Show("Do you really want to add your WinRT voices to SAPI?", "AxisAndOhs", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                CopySpeechRegistryEntryFromOneCore();
                // This appears even if the copy failed partway, because errors are swallowed
                // above. Pressing OK closes the window.
                if(MessageBox.Show("Done!\nPlease restart your computer now.", "AxisAndOhs", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    Close();
                }
            }
        }
    }
}
