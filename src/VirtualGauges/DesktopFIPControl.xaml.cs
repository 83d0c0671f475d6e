/*
 * A WPF user control that edits one DesktopFipDef. It fills a combo box with every gauge that has
 * a definition and preselects the one whose file matches the stored gauge name. It also shows the
 * definition's position and size as whole numbers. Picking a gauge writes its file back into the
 * definition and pushes the gauge to whichever desktop or web FIP is attached. Clicking the border
 * toggles a selected state, turning it red and raising OnSelect, or back to grey and raising
 * OnDeSelect. The reset button only raises OnResetPosAndSize; the owner changes the definition and
 * then calls UpdateLabels.
 */
using TormeLia.SaitekPanels.XmlConfiguration;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;

namespace TormeLia.VirtualGauges {
  /// <summary>
  /// Interaction logic for DesktopFIPControl.xaml
  /// </summary>
  public partial class DesktopFIPControl : UserControl {
    private DesktopFipDef myDefinition;
    private List<FlightSimGauge> gaugeConfig;
    /// <summary>
    /// True from a selecting click until the next click. While it is set, leaving the border keeps
    /// the red highlight instead of returning to dim grey.
    /// </summary>
    private bool clicked;

    public delegate void ControlSelected(DesktopFipDef _args);
    public event ControlSelected OnSelect;
    public delegate void ControlDeSelected(DesktopFipDef _args);
    public event ControlDeSelected OnDeSelect;
    public delegate void ResetPosAndSize(DesktopFipDef _args);
    public event ResetPosAndSize OnResetPosAndSize;

    public DesktopFIPControl(DesktopFipDef def, List<FlightSimGauge> gaugeConfig) {
      InitializeComponent();
      this.myDefinition = def;
      this.gaugeConfig = gaugeConfig;
      FlightSimGauge SelectedGauge = null;
      foreach(FlightSimGauge gaugeDef in gaugeConfig) {
        if (gaugeDef.gaugeDef != null) {
          cbGauges.Items.Add(gaugeDef);
          // A definition with no gauge name selects nothing. When several entries share the file, the
          // last one added wins.
          if (myDefinition.gaugeName != null && myDefinition.gaugeName.Equals(gaugeDef.File))
            SelectedGauge = gaugeDef;
        }
      }
      if(SelectedGauge != null) {
        cbGauges.SelectedItem = SelectedGauge;
      }
      // Convert.ToInt32 rounds half to even, so a position of 10.5 shows as 10 and 11.5 shows as
      // 12.
      lbXYPos.Content = Convert.ToInt32(def.xPos).ToString() + ", " + Convert.ToInt32(def.yPos).ToString();
      lbXYSize.Content = Convert.ToInt32(def.xSize).ToString() + ", " + Convert.ToInt32(def.ySize).ToString();
    }

    private void CbGauges_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (cbGauges.SelectedItem != null) {
        FlightSimGauge selectedGauge = (FlightSimGauge)cbGauges.SelectedItem;
        if (selectedGauge.gaugeDef != null) {
          // gaugeName is the field that gets serialized. The constructor matches on this same file
          // name, so the choice is restored on the next load.
          myDefinition.gaugeName = selectedGauge.File;
          // Both links are checked independently, so a definition attached to a desktop and a web
          // FIP updates both.
          if (myDefinition.myFip != null) {
            myDefinition.myFip.SetCurrentGauge(selectedGauge);
          }
          if(myDefinition.myWebFip != null) {
            myDefinition.myWebFip.SetCurrentGauge(selectedGauge);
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

    /// <summary>
    /// Any mouse button toggles the state. The state lives only in this control, so a deselection
    /// made elsewhere does not reset the colour here.
    /// </summary>
    private void MainBorder_MouseDown(object sender, MouseButtonEventArgs e) {
      if(!clicked) {
        clicked = true;
        MainBorder.Background = new SolidColorBrush(Colors.Red);
        if(OnSelect != null)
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
    /// The labels are not bound to the definition. After the owner changes the position or size,
    /// for example while handling OnResetPosAndSize, this call rereads the values.
    /// </summary>
    public void UpdateLabels() {
      lbXYPos.Content = Convert.ToInt32(myDefinition.xPos).ToString() + ", " + Convert.ToInt32(myDefinition.yPos).ToString();
      lbXYSize.Content = Convert.ToInt32(myDefinition.xSize).ToString() + ", " + Convert.ToInt32(myDefinition.ySize).ToString();
    }

    private void BReset_Click(object sender, RoutedEventArgs e) {
      if (OnResetPosAndSize != null)
        OnResetPosAndSize(myDefinition);
    }

    private void lbXYSize_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
    }
  }

  [XmlRoot(ElementName = "DesktopFipDef")]
  public class DesktopFipDef {
    /// <summary>
    /// These runtime links to the live displays are excluded from the XML, so only the name and the
    /// geometry are saved.
    /// </summary>
    [XmlIgnore]
    public DesktopFIP myFip;
    [XmlIgnore]
    public WebFip myWebFip;
    public string gaugeName { get; set; }
    public double xPos { get; set; }
    public double yPos { get; set; }
    public double xSize { get; set; }
    public double ySize { get; set; }

    /// <summary>
    /// Copies only the serialized fields. The clone has no myFip or myWebFip attached.
    /// </summary>
    public DesktopFipDef Clone() {
      DesktopFipDef outDef = new DesktopFipDef() {
        gaugeName = this.gaugeName,
        xPos = this.xPos,
        yPos = this.yPos,
        xSize = this.xSize,
        ySize = this.ySize
      };
      return outDef;
    }
  }
}
