/*
 * A WPF user control that edits the gauge choice of one web FIP definition. It fills a combo box
 * with the gauges that have a definition and preselects the one whose file matches the stored
 * name. A new choice is written into the definition and applied only to the attached web FIP. That
 * FIP's gaugeId is then reported through OnGaugeChange. Clicking the border toggles a red selected
 * state and raises OnSelect or OnDeSelect. The reset button only raises OnResetPosAndSize. Unlike
 * the desktop control, it shows no position or size.
 */
using TormeLia.SaitekPanels.XmlConfiguration;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TormeLia.VirtualGauges {
  /// <summary>
  /// Interaction logic for WebFIPControl.xaml
  /// </summary>
  public partial class WebFIPControl : UserControl {
    private DesktopFipDef myDefinition;
    private List<FlightSimGauge> gaugeConfig;
    /// <summary>
    /// Holds the selection between clicks. While it is set, mouse leave leaves the red highlight in
    /// place.
    /// </summary>
    private bool clicked;

    public delegate void ControlSelected(DesktopFipDef _args);
    public event ControlSelected OnSelect;
    public delegate void ControlDeSelected(DesktopFipDef _args);
    public event ControlDeSelected OnDeSelect;
    public delegate void ResetPosAndSize(DesktopFipDef _args);
    public event ResetPosAndSize OnResetPosAndSize;
    /// <summary>
    /// Carries the web FIP's gaugeId, which is read after SetCurrentGauge has run.
    /// </summary>
    public delegate void GaugeChange(int _args);
    public event GaugeChange OnGaugeChange;

    public WebFIPControl(DesktopFipDef def, List<FlightSimGauge> gaugeConfig) {
      InitializeComponent();
      this.myDefinition = def;
      this.gaugeConfig = gaugeConfig;
      FlightSimGauge SelectedGauge = null;
      foreach (FlightSimGauge gaugeDef in gaugeConfig) {
        if (gaugeDef.gaugeDef != null) {
          cbGauges.Items.Add(gaugeDef);
          // A definition with no gauge name selects nothing. When several entries share the file,
          // the last one added wins.
          if (myDefinition.gaugeName != null && myDefinition.gaugeName.Equals(gaugeDef.File))
            SelectedGauge = gaugeDef;
        }
      }
      if (SelectedGauge != null) {
        cbGauges.SelectedItem = SelectedGauge;
      }
    }

    private void CbGauges_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (cbGauges.SelectedItem != null) {
        FlightSimGauge selectedGauge = (FlightSimGauge)cbGauges.SelectedItem;
        if (selectedGauge.gaugeDef != null) {
          myDefinition.gaugeName = selectedGauge.File;
          // With no web FIP attached, the file name is still stored, but no gauge is applied and
          // no event fires.
          if (myDefinition.myWebFip != null) {
            myDefinition.myWebFip.SetCurrentGauge(selectedGauge);
            if (OnGaugeChange != null)
              OnGaugeChange(myDefinition.myWebFip.gaugeId);
          }
        }
      }
    }

    private void Border_MouseEnter(object sender, MouseEventArgs e) {
      MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
    }

    private void Border_MouseLeave(object sender, MouseEventArgs e) {
      if (!clicked) {
        MainBorder.Background = new SolidColorBrush(Colors.DimGray);
      }
    }

    private void MainBorder_MouseDown(object sender, MouseButtonEventArgs e) {
      if (!clicked) {
        clicked = true;
        MainBorder.Background = new SolidColorBrush(Colors.Red);
        if (OnSelect != null)
          OnSelect(myDefinition);
      } else {
        clicked = false;
        MainBorder.Background = new SolidColorBrush(Colors.SlateGray);
        if (OnDeSelect != null)
          OnDeSelect(myDefinition);
      }
    }

    private void MainBorder_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
    }

    /// <summary>
    /// Does nothing, because this control has no position or size labels to refresh.
    /// </summary>
    public void UpdateLabels() {
    }

    private void BReset_Click(object sender, RoutedEventArgs e) {
      if (OnResetPosAndSize != null)
        OnResetPosAndSize(myDefinition);
    }
  }
}
