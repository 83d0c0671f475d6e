/*
 * Shows a window that lists connected devices (joysticks plus MIDI inputs and outputs) beside the
 * devices the shared Definitions database refers to, and lets the user replace, clear or delete a
 * database device. The constructor builds both lists by walking every aircraft configuration's
 * axes and buttons and every user script with a MIDI tag. It then marks red each database device
 * that has no connected counterpart. Replace, clear and delete edit the aircraft configurations
 * and the list entries in place on the Definitions instance. Nothing is written until Save, and
 * doneSomething tracks pending edits so Close can ask before re-reading the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Imp.PortMidiDotNet;

namespace TormeLia {
	/// <summary>
	/// Interaktionslogik für manageDevices.xaml
	/// </summary>
	public partial class ManageDevices : Window {
		/// <summary>
		/// Devices referenced by the database, bound to the right-hand list; one entry per device
		/// as judged by ConfiguredJoystick equality.
		/// </summary>
		private ItemsChangeObservableCollection<ConfiguredJoystick> confJoysticks = new ItemsChangeObservableCollection<ConfiguredJoystick>();
		/// <summary>
		/// Connected devices, bound to the left-hand list; MIDI inputs and outputs are tagged "IN"
		/// and "OUT".
		/// </summary>
		private ItemsChangeObservableCollection<AvailableJoystick> availJoysticks = new ItemsChangeObservableCollection<AvailableJoystick>();
		/// <summary>
		/// User scripts containing at least one "&gt;MIDI:" tag, kept so Replace can rewrite their
		/// device ids.
		/// </summary>
		private List<TormeLia.Scripting.Script> midiOutScripts = new List<TormeLia.Scripting.Script>();
		private Definitions profile = Definitions.Instance;
		/// <summary>
		/// Running counter that gives every axis, button and combined key a distinct number. For
		/// example, two axes where only the first has a combined key receive 0, 1 and 2.
		/// </summary>
		private int localHashcode;

		public ManageDevices(List<ActiveJoystick> allJoysticks, List<MidiDeviceInfo> midiInputDevices, List<MidiDeviceInfo> midiOutputDevices) {
			InitializeComponent();
			foreach (ActiveJoystick device in allJoysticks) availJoysticks.Add(new AvailableJoystick(device));
			foreach (MidiDeviceInfo middyDevice in midiInputDevices) availJoysticks.Add(new AvailableJoystick(middyDevice, "IN"));
			foreach (MidiDeviceInfo midoDevice in midiOutputDevices) availJoysticks.Add(new AvailableJoystick(midoDevice, "OUT"));

			// Sorting the default view by DisplayText leaves the underlying collection in
			// insertion order.
			ICollectionView availView = CollectionViewSource.GetDefaultView(availJoysticks);
			availView.SortDescriptions.Add(new SortDescription("DisplayText", ListSortDirection.Ascending));
			lbExistingJoysticks.ItemsSource = availView;
			localHashcode = 0;
			foreach (AircraftConfiguration ac in profile.configDb.acConfigs) {
				foreach (GlobalAxis axis in ac.axis) {
					axis.SetHashcode(localHashcode++);
					if (axis.combinedKey != null) axis.combinedKey.SetHashcode(localHashcode++);
					ConfiguredJoystick cj = new ConfiguredJoystick(axis);
					// Contains and IndexOf depend on ConfiguredJoystick equality, so several axes
					// on the same device share one entry, which collects every aircraft
					// configuration using it.
					if (!confJoysticks.Contains(cj)) confJoysticks.Add(cj);
					confJoysticks[confJoysticks.IndexOf(cj)].AddAircraftCfg(ac);
				}
				foreach (GlobalHotkey button in ac.buttons) {
					button.SetHashcode(localHashcode++);
					if (button.combinedKey != null) button.combinedKey.SetHashcode(localHashcode++);
					// Joystick buttons add no entry here, so joystick devices appear only through
					// axes; MIDI-style buttons with a negative device id are skipped.
					if (button.ButtonType != BUTTON_TYPE.JOYSTICK && button.midiDeviceId >= 0) {
						ConfiguredJoystick cj = new ConfiguredJoystick(button);
						if (!confJoysticks.Contains(cj)) confJoysticks.Add(cj);
						confJoysticks[confJoysticks.IndexOf(cj)].AddAircraftCfg(ac);
					}
				}
			}
			foreach (TormeLia.Scripting.Script script in profile.scriptDB.userScripts) {
				// The device id sits between ">MIDI:" (6 characters) and the next colon, e.g.
				// ">MIDI:3:" yields 3. Int32.Parse throws if that text is not a number.
				int keyPos = script.script.IndexOf(">MIDI:");
				if (keyPos > 0) {
					midiOutScripts.Add(script);
					while (keyPos > 0) {
						int deviceEnd = script.script.IndexOf(":", keyPos + 6);
						ConfiguredJoystick cj = new ConfiguredJoystick(Int32.Parse(script.script.Substring(keyPos + 6, deviceEnd - keyPos - 6)));
						if (!confJoysticks.Contains(cj)) confJoysticks.Add(cj);
						// Searching from keyPos + 1 finds the next tag in the same script; each id
						// found gets its own list entry.
						keyPos = script.script.IndexOf(">MIDI:", keyPos + 1);
					}
				}
			}
			// Check, which devices in Database are not available
			foreach (ConfiguredJoystick cfg in confJoysticks) {
				bool found = false;
				foreach (AvailableJoystick avail in availJoysticks) {
					// GUIDs are compared as strings, so both sides must use the same text format
					// to match.
					if (avail.InstanceGuid != null && cfg.InstanceGuid != null && avail.InstanceGuid.Equals(cfg.InstanceGuid)) {
						found = true;
						break;
					}
					// A connected device with MIDI id 0 never matches by id.
					if (avail.midiDeviceId != 0 && avail.midiDeviceId == cfg.midiDeviceId) {
						found = true;
						break;
					}
					// A configured entry with a negative MIDI id counts as present as soon as
					// there is any connected device to compare against.
					if (cfg.midiDeviceId < 0) {
						found = true;
						break;
					}
				}
				if (!found) cfg.SetRed();
			}
			ICollectionView confiView = CollectionViewSource.GetDefaultView(confJoysticks);
			confiView.SortDescriptions.Add(new SortDescription("DisplayText", ListSortDirection.Ascending));
			lbDatabaseJoysticks.ItemsSource = confiView;
		}

		/// <summary>
		/// True while edits exist that BSave_Click has not written; Close uses it to warn.
		/// </summary>
		private bool doneSomething = false;
		/// <summary>
		/// Action when close button is pushed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BClose_Click(object sender, RoutedEventArgs e) {
			if (doneSomething) {
				if (MessageBox.Show("There are unsaved changes!\nDo you really want to exit?", "Pending changes detected", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
			}
			// Edits are made directly on the shared Definitions instance, so it is re-read from
			// the database before the window closes.
			profile.ReadDatabaseXML();
			Close();
		}

		private void BSave_Click(object sender, RoutedEventArgs e) {
			// The change flag is set before writing; clearing doneSomething afterwards stops the
			// close prompt.
			profile.configChanged = true;
			profile.WriteXML();
			doneSomething = false;
			MessageBox.Show("Database written");
		}

		/// <summary>
		/// The user likes to replace a device previously assigned with a new plugged one
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BReplace_Click(object sender, RoutedEventArgs e) {
			if (lbDatabaseJoysticks.SelectedItem != null && lbExistingJoysticks.SelectedItem != null) {
				AvailableJoystick replacement = (AvailableJoystick)lbExistingJoysticks.SelectedItem;
				ConfiguredJoystick cfgDevice = (ConfiguredJoystick)lbDatabaseJoysticks.SelectedItem;
				// A MIDI entry (no GUID) may still take a joystick as replacement; only the
				// joystick-to-MIDI direction is refused.
				if (cfgDevice.InstanceGuid != null && replacement.InstanceGuid == null) {
					MessageBox.Show("A joystick can only be replaced with another joystick!");
					return;
				}
				if (MessageBox.Show("Do you really want to replace\n" + cfgDevice.DisplayText + "\n" +
						"with\n" + replacement.DisplayText + "?\n", "Replace device", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
				foreach (AircraftConfiguration ac in profile.configDb.acConfigs) {
					foreach (GlobalAxis axis in ac.axis) {
						// Joystick assignments must match both the name and the GUID string; MIDI
						// ones match by device id alone.
						if (axis.AxisType == AXIS_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (axis.GetJoystickName().Equals(cfgDevice.InstanceName)) {
								if (axis.GetJoystickGuid().ToString().Equals(cfgDevice.InstanceGuid)) {
									axis.joystickName = replacement.InstanceName;
									// Guid.Parse throws if the replacement's GUID text is not a
									// valid GUID.
									axis.joystickGuid = Guid.Parse(replacement.InstanceGuid);
								}
							}
						} else if (axis.AxisType == AXIS_TYPE.MIDI && cfgDevice.InstanceGuid == null && axis.midiDeviceId == cfgDevice.midiDeviceId) {
							axis.midiDeviceId = replacement.midiDeviceId;
						}
					}
					foreach (GlobalHotkey button in ac.buttons) {
						if (button.ButtonType == BUTTON_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (button.joystickName.Equals(cfgDevice.InstanceName)) {
								if (button.GetJoystickGuid().ToString().Equals(cfgDevice.InstanceGuid)) {
									button.joystickName = replacement.InstanceName;
									button.joystickGuid = Guid.Parse(replacement.InstanceGuid);
								}
							}
						} else if (button.ButtonType == BUTTON_TYPE.MIDI && cfgDevice.InstanceGuid == null && button.midiDeviceId == cfgDevice.midiDeviceId) {
							button.midiDeviceId = replacement.midiDeviceId;
						}
					}
				}
				foreach (TormeLia.Scripting.Script script in midiOutScripts) {
					// The trailing colon keeps ids from matching as prefixes: replacing 3 with 5
					// turns "MIDI:3:" into "MIDI:5:" but leaves "MIDI:31:" alone.
					script.script = script.script.Replace("MIDI:" + cfgDevice.midiDeviceId + ":", "MIDI:" + replacement.midiDeviceId + ":");
				}
				// The entry is given the replacement's values, so the list shows the new device.
				foreach (ConfiguredJoystick cj in confJoysticks) {
					if (cj.Equals(cfgDevice)) {
						cj.InstanceName = replacement.InstanceName;
						cj.InstanceGuid = replacement.InstanceGuid;
						cj.midiDeviceId = replacement.midiDeviceId;
						// Updates the entry in place and only raises change notifications, so the
						// list keeps its position and selection logic.
						cj.NotifyOnly();
						break;
					}
				}
				doneSomething = true;
			} else MessageBox.Show("You must select one device in each list!");
		}

		/// <summary>
		/// Clear configuration for the selcted joystick
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BClear_Click(object sender, RoutedEventArgs e) {
			if (lbDatabaseJoysticks.SelectedItem != null) {
				ConfiguredJoystick cfgDevice = (ConfiguredJoystick)lbDatabaseJoysticks.SelectedItem;
				if (MessageBox.Show("Do you really want to clear\n" + cfgDevice.DisplayText + "?\n",
					"Clear device", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
				foreach (AircraftConfiguration ac in profile.configDb.acConfigs) {
					foreach (GlobalAxis axis in ac.axis) {
						// Cleared joystick assignments keep their slot but lose their device: the
						// name becomes "Cleared" and the GUID becomes Guid.Empty.
						if (axis.AxisType == AXIS_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (axis.GetJoystickName().Equals(cfgDevice.InstanceName)) {
								if (axis.GetJoystickGuid().ToString().Equals(cfgDevice.InstanceGuid)) {
									axis.joystickName = "Cleared";
									axis.joystickGuid = Guid.Empty;
								}
							}
						} else if (axis.AxisType == AXIS_TYPE.MIDI && cfgDevice.InstanceGuid == null && axis.midiDeviceId.Equals(cfgDevice.midiDeviceId)) {
							// MIDI assignments are reset through their own Clear method instead of
							// being renamed.
							axis.Clear();
						}
					}
					foreach (GlobalHotkey button in ac.buttons) {
						if (button.ButtonType == BUTTON_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (button.joystickName.Equals(cfgDevice.InstanceName)) {
								if (button.GetJoystickGuid().ToString().Equals(cfgDevice.InstanceGuid)) {
									button.joystickName = "Cleared";
									button.joystickGuid = Guid.Empty;
								}
							}
						} else if (button.ButtonType == BUTTON_TYPE.MIDI && cfgDevice.InstanceGuid == null && button.midiDeviceId.Equals(cfgDevice.midiDeviceId)) {
							button.Clear();
						}
					}
				}
				foreach (ConfiguredJoystick cj in confJoysticks) {
					if (cj.Equals(cfgDevice)) {
						cj.InstanceName = "Cleared";
						// After clearing, the entry has a non-null GUID string and id -1, so later
						// Replace, Clear or Delete calls treat it as a joystick.
						cj.InstanceGuid = Guid.Empty.ToString();
						cj.midiDeviceId = -1;
						cj.NotifyOnly();
						break;
					}
				}
				doneSomething = true;
			} else MessageBox.Show("You must select a device in the list to the right!");
		}

		/// <summary>
		/// Actually remove the selected device from config
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BDelete_Click(object sender, RoutedEventArgs e) {
			if (lbDatabaseJoysticks.SelectedItem != null) {
				ConfiguredJoystick cfgDevice = (ConfiguredJoystick)lbDatabaseJoysticks.SelectedItem;
				if (MessageBox.Show("Do you really want to delete\n" + cfgDevice.DisplayText + "?\n",
					"Delete device assignments", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
				foreach (AircraftConfiguration ac in profile.configDb.acConfigs) {
					// Matches are collected first and removed after the loop, because changing a
					// collection while foreach walks it is not allowed.
					List<GlobalAxis> remove = new List<GlobalAxis>();
					foreach (GlobalAxis axis in ac.axis) {
						if (axis.AxisType == AXIS_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (axis.GetJoystickName().Equals(cfgDevice.InstanceName)) {
								Guid g = axis.GetJoystickGuid();
								if (g.ToString().Equals(cfgDevice.InstanceGuid)) {
									remove.Add(axis);
								}
							}
						} else if (axis.AxisType == AXIS_TYPE.MIDI && cfgDevice.InstanceGuid == null && axis.midiDeviceId.Equals(cfgDevice.midiDeviceId)) {
							remove.Add(axis);
						}
					}
					foreach (GlobalAxis axis in remove) {
						ac.axis.Remove(axis);
					}
					List<GlobalHotkey> removeKeys = new List<GlobalHotkey>();
					foreach (GlobalHotkey button in ac.buttons) {
						if (button.ButtonType == BUTTON_TYPE.JOYSTICK && cfgDevice.InstanceGuid != null) {
							if (button.joystickName.Equals(cfgDevice.InstanceName)) {
								Guid g = button.GetJoystickGuid();
								if (g.ToString().Equals(cfgDevice.InstanceGuid)) {
									removeKeys.Add(button);
								}
							}
						} else if (button.ButtonType == BUTTON_TYPE.MIDI && cfgDevice.InstanceGuid == null && button.midiDeviceId.Equals(cfgDevice.midiDeviceId)) {
							removeKeys.Add(button);
						}
					}
					foreach (GlobalHotkey button in removeKeys) {
						ac.buttons.Remove(button);
					}
				}
				foreach (ConfiguredJoystick cj in confJoysticks) {
					if (cj.Equals(cfgDevice)) {
						// The loop stops right after removing, since the collection being
						// enumerated has just changed.
						confJoysticks.Remove(cj);
						break;
					}
				}
				doneSomething = true;
			} else MessageBox.Show("You must select a device in the list to the right!");
		}

		/// <summary>
		/// Double clicking on any item in the list opens the detail window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
			// The double-clicked item's content is the bound ConfiguredJoystick; the details
			// dialog is modal and owned by this window.
			ConfiguredJoystickDetails cjd = new ConfiguredJoystickDetails((ConfiguredJoystick)((ListBoxItem)sender).Content) {
				Owner = this
			};
			cjd.ShowDialog();
		}

		public delegate void RescanDelegate();
		public event RescanDelegate OnRescan;
		private void BRescan_Click(object sender, RoutedEventArgs e) {
			// The window closes before subscribers are told to rescan. Unlike the close button,
			// this path neither asks about unsaved changes nor re-reads the database.
			Close();
			if (OnRescan != null) OnRescan();
		}
	}
}
