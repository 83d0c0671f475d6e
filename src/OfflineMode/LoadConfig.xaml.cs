/*
 * Dialog for choosing, creating and deleting aircraft configurations held in the shared
 * Definitions instance. The list shows only configurations not loaded from master, sorted by id.
 * Loading hands the chosen id to OnLoadAcConfig subscribers and closes the window, while create
 * and delete edit the shared list and refill the view. The name box shows a grey italic
 * placeholder that is cleared on focus and ignored by create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TormeLia.OfflineMode
{
    /// <summary>
    /// Interaktionslogik für LoadConfig.xaml
    /// </summary>
    public partial class LoadConfig : Window
    {
		/// <summary>
		/// Subscribers receive the selected aircraft id and do the actual load.
		/// </summary>
		public delegate void LoadAcConfigDelegate(string configName);
		public event LoadAcConfigDelegate OnLoadAcConfig;

		private Definitions profile = Definitions.Instance;

		public LoadConfig()
		{
			InitializeComponent();
			PopulateListBox();
		}

		private void BCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Without a selection nothing happens and the window stays open; with no subscriber it
		/// simply closes.
		/// </summary>
		private void BSave_Click(object sender, RoutedEventArgs e)
		{
			if (lbTemplates.SelectedItem != null)
			{
				if (OnLoadAcConfig != null)
					OnLoadAcConfig(lbTemplates.SelectedItem.ToString());

				Close();
			}
		}

		private void PopulateListBox()
		{

			lbTemplates.Items.Clear();

			List<string> tL = new List<string>();
			foreach (AircraftConfiguration ac in profile.configDb.acConfigs)
				if (!ac.loadFromMaster)
					tL.Add(ac.aircraftId);
			tL.Sort();
			foreach (string t in tL)
				lbTemplates.Items.Add(t);
		}

		/// <summary>
		/// Reuses the load path; the null arguments do no harm because that handler never reads
		/// them.
		/// </summary>
		private void LbTemplates_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			BSave_Click(null, null);
		}

		private void BDelete_Click(object sender, RoutedEventArgs e)
		{
			if (lbTemplates.SelectedItem != null)
			{
				string t = lbTemplates.SelectedItem.ToString();
				// A selected id with no matching configuration is ignored without any message.
				AircraftConfiguration ac = profile.GetConfig(t);
				if (ac != null)
				{
					MessageBoxResult r = MessageBox.Show("Do you really want to delete <" + ac.aircraftId + ">?", "Warning", MessageBoxButton.YesNo);
					if (r == MessageBoxResult.No)
						return;

					// delete this ac file from AAO
					profile.configDb.acConfigs.Remove(ac);
					// Marks the shared configuration data as modified.
					profile.configChanged = true;
					// refresh list
					PopulateListBox();
					// give the list back the focus so the user don't have to click into it again to be able to use keyboard control when confirming the delete-message-box (which steals the focus while confirming)
					lbTemplates.Focus();
				}
			}
		}

		private void bCreate_Click(object sender, RoutedEventArgs e)
		{
			// Placeholder or empty text counts as no input; an id that already exists only brings
			// up a message.
			if (tbConfigName.Text != null)
				if (!tbConfigName.Text.Equals("Enter new name") && tbConfigName.Text.Length > 0)
				{
					string t = tbConfigName.Text.ToString();
					AircraftConfiguration ac = profile.GetConfig(t);
					if (ac == null)
					{
						// The new configuration gets the typed id plus a second value prefixed
						// with OFFLINE_, so "Test" gives "Test" and "OFFLINE_Test".
						ac = new AircraftConfiguration(t, "OFFLINE_" + t);
						profile.configDb.acConfigs.Add(ac);
						PopulateListBox();
						tbConfigName.Text = "Enter new name";
						tbConfigName.Foreground = new SolidColorBrush(Colors.DarkGray);
						tbConfigName.FontStyle = FontStyles.Italic;
					}
					else
						System.Windows.MessageBox.Show("This name already exists, please choose a different one", "Create Config", MessageBoxButton.OK);
				}
		}

		private void tbConfigName_GotFocus(object sender, RoutedEventArgs e)
		{
			if (tbConfigName.Text != null)
				if (tbConfigName.Text.Equals("Enter new name"))
				{
					tbConfigName.Text = "";
					tbConfigName.Foreground = new SolidColorBrush(Colors.Black);
					tbConfigName.FontStyle = FontStyles.Normal;
				}
		}
	}
}
