/*
 * Lets the user view and change the mouse yoke settings held on the shared Definitions instance.
 * The constructor copies the current values into the text boxes, radio buttons and check box.
 * After that, each wheel or click handler writes straight to the profile, so a change takes effect
 * as soon as it is made and the Close button only closes the window. Each of the five sensitivity
 * values moves by one per wheel event and is clamped to the range 1 to 300.
 */
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia
{
	/// <summary>
	/// Edit mouse yoke settings.
	/// </summary>
	public partial class MouseSensitivity : Window
	{
		/// <summary>
		/// Every handler below reads and writes this object directly.
		/// </summary>
		private Definitions profile = Definitions.Instance;
		public MouseSensitivity()
		{
			InitializeComponent();
			this.Loaded += MouseSensitivity_Loaded;

			tbAileron.Text = profile.MouseAileronSensitivity.ToString("F0") ?? "";
			tbElevator.Text = profile.MouseElevatorSensitivity.ToString("F0") ?? "";
			tbRudder.Text = profile.MouseRudderSensitivity.ToString("F0") ?? "";
			tbThrottle.Text = profile.MouseThrottleSensitivity.ToString("F0") ?? "";
			tbSpoilers.Text = profile.MouseSpoilersSensitivity.ToString("F0") ?? "";

			// Any cursor value other than HIDDEN or CROSS, DEFAULT included, checks the default
			// radio button.
			switch (profile.MouseYokeCursor)
			{
				case MOUSE_YOKE_CURSOR.HIDDEN:
					rbHidden.IsChecked = true;
					break;
				case MOUSE_YOKE_CURSOR.CROSS:
					rbCross.IsChecked = true;
					break;
				default:
					rbDefault.IsChecked = true;
					break;
			}

			// Any trim mode other than BUTTON is shown as event trim.
			if (profile.MouseYokeTrim == MOUSE_YOKE_TRIM.BUTTON)
				rbButtonTrim.IsChecked = true;
			else
				rbEventTrim.IsChecked = true;

			cbDisableOnRightButton.IsChecked = profile.DisableMouseYokeRB;
		}

		private void MouseSensitivity_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Each wheel event moves the value by one, whatever the size of Delta, and a Delta of zero
		/// counts as a step down. The value is then clamped, so a scroll up at 300 stays 300 and a
		/// scroll down at 1 stays 1. The other four sensitivity handlers follow the same pattern.
		/// </summary>
		private void TbAileron_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta > 0)
			{
				profile.MouseAileronSensitivity += 1;
				if (profile.MouseAileronSensitivity > 300) profile.MouseAileronSensitivity = 300;
			}
			else
			{
				profile.MouseAileronSensitivity -= 1;
				if (profile.MouseAileronSensitivity < 1) profile.MouseAileronSensitivity = 1;
			}
			tbAileron.Text = profile.MouseAileronSensitivity.ToString("F0") ?? "";
		}

		/// <summary>
		/// There is no save step here, because the handlers have already written every change to
		/// the profile.
		/// </summary>
		private void BClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void TbElevator_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta > 0)
			{
				profile.MouseElevatorSensitivity += 1;
				if (profile.MouseElevatorSensitivity > 300) profile.MouseElevatorSensitivity = 300;
			}
			else
			{
				profile.MouseElevatorSensitivity -= 1;
				if (profile.MouseElevatorSensitivity < 1) profile.MouseElevatorSensitivity = 1;
			}
			tbElevator.Text = profile.MouseElevatorSensitivity.ToString("F0") ?? "";
		}

		private void TbRudder_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta > 0)
			{
				profile.MouseRudderSensitivity += 1;
				if (profile.MouseRudderSensitivity > 300) profile.MouseRudderSensitivity = 300;
			}
			else
			{
				profile.MouseRudderSensitivity -= 1;
				if (profile.MouseRudderSensitivity < 1) profile.MouseRudderSensitivity = 1;
			}
			tbRudder.Text = profile.MouseRudderSensitivity.ToString("F0") ?? "";
		}

		private void TbThrottle_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta > 0)
			{
				profile.MouseThrottleSensitivity += 1;
				if (profile.MouseThrottleSensitivity > 300) profile.MouseThrottleSensitivity = 300;
			}
			else
			{
				profile.MouseThrottleSensitivity -= 1;
				if (profile.MouseThrottleSensitivity < 1) profile.MouseThrottleSensitivity = 1;
			}
			tbThrottle.Text = profile.MouseThrottleSensitivity.ToString("F0") ?? "";
		}

		private void TbSpoilers_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta > 0)
			{
				profile.MouseSpoilersSensitivity += 1;
				if (profile.MouseSpoilersSensitivity > 300) profile.MouseSpoilersSensitivity = 300;
			}
			else
			{
				profile.MouseSpoilersSensitivity -= 1;
				if (profile.MouseSpoilersSensitivity < 1) profile.MouseSpoilersSensitivity = 1;
			}
			tbSpoilers.Text = profile.MouseSpoilersSensitivity.ToString("F0") ?? "";
		}

		/// <summary>
		/// The IsChecked test means the profile changes only when this button ends up checked.
		/// </summary>
		private void RbNormal_Click(object sender, RoutedEventArgs e)
		{
			if (rbDefault.IsChecked == true)
			{
				profile.MouseYokeCursor = MOUSE_YOKE_CURSOR.DEFAULT;
			}
		}

		private void RbHidden_Click(object sender, RoutedEventArgs e)
		{
			if (rbHidden.IsChecked == true)
			{
				profile.MouseYokeCursor = MOUSE_YOKE_CURSOR.HIDDEN;
			}
		}

		private void RbCross_Click(object sender, RoutedEventArgs e)
		{
			if (rbCross.IsChecked == true)
			{
				profile.MouseYokeCursor = MOUSE_YOKE_CURSOR.CROSS;
			}
		}

		/// <summary>
		/// The trim buttons use the same check-then-assign pattern as the cursor buttons.
		/// </summary>
		private void RbButtonTrim_Click(object sender, RoutedEventArgs e)
		{
			if (rbButtonTrim.IsChecked == true)
			{
				profile.MouseYokeTrim = MOUSE_YOKE_TRIM.BUTTON;
			}
		}

		private void RbEventTrim_Click(object sender, RoutedEventArgs e)
		{
			if (rbEventTrim.IsChecked == true)
			{
				profile.MouseYokeTrim = MOUSE_YOKE_TRIM.EVENT;
			}
		}

		private void CbDisableOnRightButton_Click(object sender, RoutedEventArgs e)
		{
			// The nullable IsChecked is cast to bool so the box state can be copied into the
			// profile flag.
			profile.DisableMouseYokeRB = (bool)cbDisableOnRightButton.IsChecked;
		}
	}
}
