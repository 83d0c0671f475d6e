/*
 * Code-behind for a script editor window. The user writes in a rich text box (rtbEdition) where
 * spaces are shown as a middle dot '·'. Every edit runs Compile, which strips // comments and line
 * breaks into a one-line script in tbScript. A 150 ms DispatcherTimer reruns FormatEditor to mark
 * unmatched brackets after input, and on every fifth tick it checks tbScript with IsRpnValid and
 * switches the green and red LED images. Scripts are saved or updated through Definitions.Instance
 * with dots turned back into spaces, together with the rich text as XAML so the edition can be
 * restored later. Picker windows hand their selections to InsertIntoScriptbox, and
 * PopulateTreeView rebuilds the group tree after saves, group edits and filter changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Console = System.Console;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Text;
using TormeLia.Properties;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Xml;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace TormeLia.Scripting
{
    public partial class EditScripts : Window
    {
        /// <summary>
        /// Minimum page width given to each FlowDocument the editor creates, so script lines
        /// narrower than 1300 device-independent units are not wrapped.
        /// </summary>
        private static int PAGEWIDTH = 1300;

        private Definitions profile = Definitions.Instance;
        /// <summary>
        /// Script currently loaded in the editor. Null means the text is not tied to a saved
        /// script, which BUpdate_Click and bInsertScriptVar_Click both check.
        /// </summary>
        private Script currentScript;
        /// <summary>
        /// Script built from the editor fields on the last save or update. It becomes currentScript
        /// when the store accepts it.
        /// </summary>
        private Script newScr;
        /// <summary>
        /// Caret index of tbScript, remembered when the box loses focus.
        /// </summary>
        private int tbScriptCaret = 0;
        /// <summary>
        /// Character offset for the editor caret that rtbEdition_TextChanged applies once and then
        /// resets; 0 means nothing is pending.
        /// </summary>
        private int rtbScriptCaret = 0;
        /// <summary>
        /// Non-modal picker windows are kept while open, so a second click only brings them into
        /// view. Each Closed handler sets its field back to null.
        /// </summary>
        private RpnOpsTree rpnOpsTree = null;
        private AaoCmdTree aaoCmdTree = null;
        private BVarMapTree bVarMapTree = null;
        /// <summary>
        /// Lower-cased filter text for PopulateTreeView, or null for no filter.
        /// </summary>
        private string filter = null;
        private DispatcherTimer updateTimer;
        /// <summary>
        /// Set by key releases and insertions, and cleared by the next timer tick that reformats
        /// the editor. Formatting therefore runs at most once per tick.
        /// </summary>
        private bool activeInput = false;
        private RPNParser rpnParser = null;
        /// <summary>
        /// Counts timer ticks between RPN validations.
        /// </summary>
        private int rpnEvalCounter = 0;
        /// <summary>
        /// Result of the last FormatEditor pass. When true, the timer reports the script as invalid
        /// even if the parser accepts it.
        /// </summary>
        private bool bracketsUnbalanced = false;
        /// <summary>
        /// Opening-bracket positions (string indexes into the editor text) for FormatEditor, one
        /// stack per bracket kind. redStack collects every position to highlight.
        /// </summary>
        private Stack<int> bracesStack = new Stack<int>();
        private Stack<int> bracketStack = new Stack<int>();
        private Stack<int> parentheStack = new Stack<int>();
        private Stack<int> redStack = new Stack<int>();
        /// <summary>
        /// Error texts from the last validation, shown as the red LED tooltip.
        /// </summary>
        private List<string> errList = new List<string>();

        /// <summary>
        /// Builds the editor. Passing false for enableTestButton hides the test button (Hidden, so
        /// it still takes its layout space). Restoring the location and starting the timer wait for
        /// the Loaded event.
        /// </summary>
        public EditScripts(bool enableTestButton)
        {
            InitializeComponent();
            this.Loaded += EditScripts_Loaded;
            this.Closing += EditScripts_Closing;
            if (!enableTestButton)
                bTestScript.Visibility = Visibility.Hidden;
            #region prepare RPN Parser
            this.rpnParser = new RPNParser();
            #endregion
            #region inactivate insert BVarMap Button in case no BVarMaps are available
            // Disables the mapping insert button when no mapping profiles exist.
            if (Definitions.Instance.bvarMappingsDB == null || Definitions.Instance.bvarMappingsDB.mappingProfiles == null ||
                    Definitions.Instance.bvarMappingsDB.mappingProfiles.Count == 0)
                this.bInsertBVarMap.IsEnabled = false;
            #endregion
            #region until further notice
            // The button is disabled here whatever the check above found.
            this.bInsertBVarMap.IsEnabled = false;
            #endregion
        }

        /// <summary>
        /// Stops the timer, then stores the window position in the settings. Any settings failure
        /// is ignored.
        /// </summary>
        private void EditScripts_Closing(object sender, CancelEventArgs e)
        {
            this.updateTimer.Stop();
            try
            {
                Properties.Settings.Default.EditScriptsWindowLocationLeft = this.Left;
                Properties.Settings.Default.EditScriptsWindowLocationTop = this.Top;
                Properties.Settings.Default.Save();
            }
            catch { }
        }

        private void EditScripts_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores the last saved position. If reading the settings throws, the window is
                // centered on its owner instead.
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = Properties.Settings.Default.EditScriptsWindowLocationLeft;
                this.Top = Properties.Settings.Default.EditScriptsWindowLocationTop;
            }
            catch
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // Starts with a document of one paragraph holding an empty run, widened to PAGEWIDTH.
            var flowdoc = new FlowDocument();
            flowdoc.MinPageWidth = PAGEWIDTH;
            var run = new Run("");
            var para = new Paragraph();
            para.Inlines.Add(run);
            flowdoc.Blocks.Add(para);
            this.rtbEdition.Document = flowdoc;
            PopulateTreeView();
            this.cbFontFamily.Items.Add("Courier New");
            this.cbFontFamily.Items.Add("Lucida Console");
            this.cbFontFamily.SelectedIndex = 0;
            // Inserting the script's own variable needs a saved script, so the button starts
            // disabled.
            this.bInsertScriptVar.IsEnabled = false;
            // A single 150 ms tick drives both reformatting and validation; see updateTimer_Tick.
            this.updateTimer = new DispatcherTimer();
            this.updateTimer.Interval = new TimeSpan(0, 0, 0, 0, 150);
            this.updateTimer.Tick += updateTimer_Tick;
            this.updateTimer.Start();
        }

        /// <summary>
        /// Pending input triggers FormatEditor. Stop and Start restart the interval, so the next
        /// tick comes a full 150 ms after formatting ends. The post-increment test passes only when
        /// the counter was already 4, so validation runs on every fifth tick, about every 750 ms:
        /// ticks 1 to 4 raise it from 0 to 4, and tick 5 resets it and validates.
        /// </summary>
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            if (this.activeInput)
            {
                this.activeInput = false;
                this.updateTimer.Stop();
                this.FormatEditor();
                this.updateTimer.Start();
            }
            if (this.rpnEvalCounter++ > 3)
            {
                this.rpnEvalCounter = 0;
                // A blank script switches both LEDs off rather than showing an error.
                if (this.tbScript.Text == null || this.tbScript.Text.Trim().Length == 0)
                {
                    HandleLed(this.iOK, false);
                    HandleRedLed(this.iNOK, false);
                    return;
                }
                errList.Clear();
                // Dots are turned back into spaces before parsing. Unbalanced brackets found by
                // FormatEditor count as invalid even when the parser reports nothing.
                if (!this.bracketsUnbalanced && IsRpnValid(this.tbScript.Text.Replace("·", " "), errList))
                {
                    HandleLed(this.iOK, true);
                    HandleRedLed(this.iNOK, false);
                    this.iNOK.ToolTip = null;
                }
                else
                {
                    HandleLed(this.iOK, false);
                    HandleRedLed(this.iNOK, true);
                    string errStr = "";
                    foreach (string e2 in errList)
                        errStr = errStr + e2 + "\n";
                    // Error lines are joined with newlines and the last newline is dropped. With
                    // no parser messages, the tooltip names the bracket problem or is cleared.
                    if (errStr.Length > 0)
                        this.iNOK.ToolTip = errStr.Substring(0, errStr.Length - 1);
                    else if (this.bracketsUnbalanced)
                        this.iNOK.ToolTip = "brackets unbalanced";
                    else
                        this.iNOK.ToolTip = null;

                }
            }
        }

        /// <summary>
        /// Saves the editor as a new script; both name and code must be non-empty. The stored code
        /// has dots back as spaces, and the rich text goes along as XAML so layout and comments can
        /// be restored. AddNewScript returning false is reported as a duplicate name. On success
        /// the tree is rebuilt only after the confirmation box closes, through Tmb_Closed.
        /// </summary>
        private void BSave_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbScriptname.Text != null && this.tbScriptname.Text.Length > 0 &&
                this.tbScript.Text != null && this.tbScript.Text.Length > 0)
            {
                // ensure tyhe scripts doesn't call itself!
                // infinite loop!
                Script scr = new Script();
                // A throwaway Script with only label and group supplies the scriptId. The
                // self-call test then looks for that id in the code as (>K:id).
                scr.label = this.tbScriptname.Text;
                scr.group = this.cbScriptgroup.Text;
                if (this.tbScript.Text.Contains("(>K:" + scr.scriptId + ")"))
                {
                    TimedMessageBox mb = new TimedMessageBox("Script cannot call itself!", 3);
                    mb.Owner = this;
                    mb.ShowDialog();
                    return;
                }
                this.newScr = new Script() { label = this.tbScriptname.Text, group = this.cbScriptgroup.Text, script = this.tbScript.Text.Replace('·', ' '), edition = this.SerializeEdition() };
                if (Definitions.Instance.AddNewScript(this.newScr))
                {
                    // The new script becomes current, which allows updating it and inserting its
                    // own variable.
                    this.currentScript = this.newScr;
                    this.bInsertScriptVar.IsEnabled = true;
                    TimedMessageBox tmb = new TimedMessageBox("Script saved", 2);
                    tmb.Owner = this;
                    tmb.Closed += Tmb_Closed;
                    tmb.ShowDialog();
                    this.bUpdate.IsEnabled = true;
                }
                else
                {
                    TimedMessageBox mb = new TimedMessageBox("Duplicate script name, please choose another one!", 3);
                    mb.Owner = this;
                    mb.ShowDialog();
                }
            }
            else
            {
                TimedMessageBox tmb = new TimedMessageBox("Script name or code empty - not saved", 3);
                tmb.Owner = this;
                tmb.ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds the tree once a save or update confirmation has closed, so the selection lands
        /// on currentScript.
        /// </summary>
        private void Tmb_Closed(object sender, EventArgs e)
        {
            this.PopulateTreeView();
        }

        private void BClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the compiled script with dots instead of spaces. A pair of spaces becomes one dot,
        /// each remaining space becomes a dot, and a dot is put between adjacent ')(' groups: 'a
        /// b)(c' becomes 'a·b)·(c'. Setting Text moves the caret, so the saved index is put back.
        /// </summary>
        private void TbScript_TextChanged(object sender, TextChangedEventArgs e)
        {
            int caret = this.tbScript.CaretIndex;
            this.tbScript.Text = this.tbScript.Text.Replace("  ", "·").Replace(" ", "·").Replace(")(", ")·(");
            this.tbScript.CaretIndex = caret;
        }

        /// <summary>
        /// Writes the editor back over currentScript, found by its old scriptId, so the name may
        /// change; it does nothing when no script is loaded. Empty name or code is ignored without
        /// a message. A false result from UpdateScript is reported as a duplicate name and leaves
        /// currentScript unchanged.
        /// </summary>
        private void BUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentScript == null)
                return;
            if (this.tbScriptname.Text != null && this.tbScriptname.Text.Length > 0 &&
                this.tbScript.Text != null && this.tbScript.Text.Length > 0)
            {
                Script scr = new Script();
                scr.label = this.tbScriptname.Text;
                scr.group = this.cbScriptgroup.Text;
                if (this.tbScript.Text.Contains("(>K:" + scr.scriptId + ")"))
                {
                    TimedMessageBox mb = new TimedMessageBox("Script cannot call itself!", 3);
                    mb.Owner = this;
                    mb.ShowDialog();
                    return;
                }
                this.newScr = new Script() { label = this.tbScriptname.Text, group = this.cbScriptgroup.Text, script = this.tbScript.Text.Replace('·', ' '), edition = this.SerializeEdition() };
                if (!Definitions.Instance.UpdateScript(this.currentScript.scriptId, this.newScr))
                {
                    TimedMessageBox mb = new TimedMessageBox("Duplicate script name, please choose another one!", 3);
                    mb.Owner = this;
                    mb.ShowDialog();
                    return;
                }
                this.currentScript = this.newScr;
                this.bInsertScriptVar.IsEnabled = true;
                TimedMessageBox tmb = new TimedMessageBox("Script updated", 2);
                tmb.Closed += Tmb_Closed;
                tmb.Owner = this;
                tmb.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes currentScript after a yes/no confirmation, removes its node from the tree
        /// without a rebuild, and empties the editor fields.
        /// </summary>
        private void BDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbScriptname.Text != null && this.tbScriptname.Text.Length > 0 &&
                this.currentScript != null)
            {
                if (MessageBox.Show("Do you really want to delete <" + this.currentScript.scriptId + ">?", "AxisAndOhs", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Definitions.Instance.DeleteScript(this.currentScript.scriptId);
                    // Each removal is followed by break, so the inner loop never continues over
                    // the changed collection. The outer loop goes on through the remaining groups.
                    foreach (TreeViewItem scriptGroup in this.tvEvents.Items)
                    {
                        foreach (TreeViewItem script in scriptGroup.Items)
                        {
                            if (script.Tag.Equals(this.currentScript))
                            {
                                scriptGroup.Items.Remove(script);
                                break;
                            }
                        }
                    }
                    this.currentScript = null;
                    this.bUpdate.IsEnabled = false;
                    this.tbScript.Text = "";
                    this.rtbEdition.Document.Blocks.Clear();
                    this.tbScriptCaret = 0;
                    // The group combo goes back to its first entry.
                    this.cbScriptgroup.SelectedIndex = 0;
                    this.tbScriptname.Text = "";
                }
            }
        }

        /// <summary>
        /// Opens the variable picker modally. Its selection arrives in VarTree_OnItemSelected, and
        /// focus returns to the editor when it closes.
        /// </summary>
        private void BInsertVar_Click(object sender, RoutedEventArgs e)
        {
            VariableTree tree = new VariableTree(true, true, true, true, true /* inc pseudo vars*/, false /* no lvars from header file - don't make sense in the script editor */, false);
            tree.OnItemSelected += VarTree_OnItemSelected;
            tree.Closed += VarTree_Closed;
            tree.Owner = this;
            tree.ShowDialog();
        }

        private void VarTree_Closed(object sender, EventArgs e)
        {
            this.rtbEdition.Focus();
        }

        /// <summary>
        /// Turns a picked variable into script text. A ', string' suffix in any case is rewritten
        /// as ', String' and everything after it is cut off; the closing parenthesis is kept when
        /// the id opened with one, so '(L:Name, string)' becomes '(L:Name, String)'. HTML or XML
        /// picks either substitute a tag value or insert a page id store. All other ids are
        /// inserted wrapped in parentheses unless already wrapped.
        /// </summary>
        private void VarTree_OnItemSelected(EventTreeSelection _args)
        {
            int strpos = _args.eventId.ToLower().IndexOf(", string");
            if (strpos > 0)
                if (_args.eventId.StartsWith("("))
                    _args.eventId = _args.eventId.Substring(0, strpos) + ", String)";
                else
                    _args.eventId = _args.eventId.Substring(0, strpos) + ", String";
            if (_args.group.StartsWith("HTML") || _args.group.StartsWith("XML"))
            {
                if (_args.eventId.StartsWith("Tag"))
                {
                    // HTML/XML Attribute
                    string[] attrTag = _args.eventId.Split(' ');
                    string key = "#" + attrTag[1] + "#";
                    string value = attrTag[2].Substring(1, attrTag[2].Length - 2);  // remove leading and trailing also 'parenthesis'
                    string text = new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd).Text;
                    // substitute tag key w/ value
                    text = text.Replace(key, value);
                    // set text in rtb
                    new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd).Text = text;
                    this.activeInput = true;
                }
                else {
                    // html page id
                    this.InsertIntoScriptbox("1 (>H:" + _args.eventId.Trim() + ")");
                }
            }
            else
            {
                if (_args.eventId.StartsWith("("))
                    this.InsertIntoScriptbox(_args.eventId.Trim());
                else
                    this.InsertIntoScriptbox("(" + _args.eventId.Trim() + ")");
            }
        }

        private EventTree eventTree = null;

        /// <summary>
        /// Opens the event picker as a non-modal window kept in eventTree, so several events can be
        /// inserted while it stays open. A second click only brings the existing window into view.
        /// </summary>
        private void BInsertEvt_Click(object sender, RoutedEventArgs e)
        {
            if (this.eventTree == null)
            {
                this.eventTree = new EventTree(null, true, false, false, false, false);
                this.eventTree.OnItemSelected += EventTree_OnItemSelected;
                this.eventTree.Closed += EventTree_Closed;
                this.eventTree.Owner = this;
                this.eventTree.Show();
            }
            else
            {
                this.eventTree.BringIntoView();
            }
        }

        /// <summary>
        /// Forgets the closed picker so the next click creates a new one.
        /// </summary>
        private void EventTree_Closed(object sender, EventArgs e)
        {
            this.eventTree = null;
            this.rtbEdition.Focus();
        }

        /// <summary>
        /// KEY group picks become '(&gt;K:id, Keyevent)', and any other non-HTML pick becomes '1
        /// (&gt;K:id)'. HTML and XML picks are handled as in VarTree_OnItemSelected, except that
        /// the tag substitution does not set activeInput and the page id is not trimmed.
        /// </summary>
        private void EventTree_OnItemSelected(EventTreeSelection _args)
        {
            if (_args.group.StartsWith("KEY"))
            {
                var script = "(>K:" + _args.eventId + ", Keyevent)";
                this.InsertIntoScriptbox(script);
            }
            else if (_args.group.StartsWith("HTML") || _args.group.StartsWith("XML"))
            {
                if (_args.eventId.StartsWith("Tag"))
                {
                    // HTML/XML Attribute
                    string[] attrTag = _args.eventId.Split(' ');
                    string key = "#" + attrTag[1] + "#";
                    string value = attrTag[2].Substring(1, attrTag[2].Length - 2);  // remove leading and trailing also 'parenthesis'
                    string text = new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd).Text;
                    // substitute tag key w/ value
                    text = text.Replace(key, value);
                    // set text in rtb
                    new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd).Text = text;
                }
                else
                {
                    // html page id
                    this.InsertIntoScriptbox("1 (>H:" + _args.eventId + ")");
                }
            }
            else
            {
                var script = "1 (>K:" + _args.eventId + ")";
                this.InsertIntoScriptbox(script);
            }

        }

        /// <summary>
        /// Remembers the tbScript caret when focus leaves.
        /// </summary>
        private void TbScript_LostFocus(object sender, RoutedEventArgs e)
        {
            this.tbScriptCaret = this.tbScript.CaretIndex;
        }

        /// <summary>
        /// Opens the group editor modally; the tree and group combo are rebuilt when it closes.
        /// </summary>
        private void BAddGroup_Click(object sender, RoutedEventArgs e)
        {
            ScriptGroups dlg = new ScriptGroups();
            dlg.Closed += Grdlg_Closed;
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void Grdlg_Closed(object sender, EventArgs e)
        {
            this.PopulateTreeView();
        }

        /// <summary>
        /// Rebuilds the script tree and the group combo from Definitions. Every group is added to
        /// the combo, but a group node enters the tree only if one of its scripts passes the
        /// filter. Nodes are light blue while filtering and antique white otherwise. The node whose
        /// scriptId equals currentScript's is selected and scrolled into view, and its group is put
        /// back into the combo because the clear above emptied it.
        /// </summary>
        private void PopulateTreeView()
        {
            TreeViewItem selItem = null;
            this.tvEvents.Items.Clear();
            this.cbScriptgroup.Items.Clear();
            foreach (string key in Definitions.Instance.AllScriptGroups)
            {
                this.cbScriptgroup.Items.Add(key);
                TreeViewItem item = new TreeViewItem();
                item.Header = key;
                item.Foreground = this.filter == null ? Brushes.AntiqueWhite : Brushes.LightBlue;
                foreach (Script script in Definitions.Instance.GetScriptsInGroup(key))
                {
                    // The filter is matched against the lower-cased id or code, so filter 'gear'
                    // keeps a script containing '(L:GearDown)'.
                    if (this.filter == null || script.scriptId.ToLower().Contains(this.filter) || script.script.ToLower().Contains(this.filter))
                    {
                        TreeViewItem scrItem = new TreeViewItem();
                        scrItem.Header = script.label;
                        // The Script is stored in Tag. Group nodes keep Tag null, which is how the
                        // other handlers tell the two apart.
                        scrItem.Tag = script;
                        scrItem.Foreground = this.filter == null ? Brushes.AntiqueWhite : Brushes.LightBlue;
                        item.Items.Add(scrItem);
                        if (this.currentScript != null && this.currentScript.scriptId.Equals(script.scriptId))
                            selItem = scrItem;
                    }
                }
                if (item.Items != null && item.Items.Count > 0)
                    this.tvEvents.Items.Add(item);
            }
            if (selItem != null)
            {
                selItem.IsSelected = true;
                selItem.BringIntoView();
                this.cbScriptgroup.Text = this.currentScript.group;
            }
        }

        /// <summary>
        /// Double click on a script node loads the saved rich edition when there is one, otherwise
        /// the plain code with spaces shown as dots. Double click on a group node clears the editor
        /// and preselects that group for a new script. Any exception is swallowed, and the wait
        /// cursor is restored in finally.
        /// </summary>
        private void tvEvents_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.tvEvents.SelectedItem != null)
            {
                Cursor savedCursor = this.Cursor;
                this.Cursor = Cursors.Wait;
                try
                {
                    if (((TreeViewItem)this.tvEvents.SelectedItem).Tag != null)
                    {
                        this.currentScript = (Script)((TreeViewItem)this.tvEvents.SelectedItem).Tag;
                        this.bUpdate.IsEnabled = true;
                        if (this.currentScript.edition != null && this.currentScript.edition.Length > 0)
                        {
                            this.DeSerializeEdition(this.currentScript.edition);
                        }
                        else
                        {
                            var flowDoc = new FlowDocument();
                            flowDoc.MinPageWidth = PAGEWIDTH;
                            var run = new Run(this.currentScript.script.Replace(" ", "·"));
                            var para = new Paragraph();
                            para.Inlines.Add(run);
                            flowDoc.Blocks.Add(para);
                            this.rtbEdition.Document = flowDoc;
                        }
                        // Runs at once rather than waiting for the timer, so the loaded text gets
                        // its dots and bracket marks immediately.
                        this.FormatEditor();

                        this.tbScriptname.Text = this.currentScript.label;
                        // Setting tbScript passes through TbScript_TextChanged, which shows the
                        // code with dots.
                        this.tbScript.Text = this.currentScript.script;
                        this.cbScriptgroup.Text = this.currentScript.group != null ? this.currentScript.group : "Scripts";
                    }
                    else
                    {
                        this.currentScript = null;
                        this.bUpdate.IsEnabled = false;
                        this.tbScriptname.Text = "";
                        this.tbScript.Text = "";
                        this.rtbEdition.Document.Blocks.Clear();
                        this.cbScriptgroup.Text = ((TreeViewItem)this.tvEvents.SelectedItem).Header.ToString();
                    }
                }
                catch { }
                finally
                {
                    this.Cursor = savedCursor;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Compile first refreshes tbScript from the editor. The clipboard is cleared, and the code
        /// goes to ScriptHandler with dots back as spaces.
        /// </summary>
        private void bTestScript_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbScript.Text != null && this.tbScript.Text.Length > 0)
            {
                Compile();
                Clipboard.Clear();
                ScriptHandler.Instance.TestScript(this.tbScript.Text.Replace('·', ' '));
            }
        }

        /// <summary>
        /// True while a Ctrl key is down, tracked by the key handlers of both text boxes. It gates
        /// Ctrl+C in tbScript and zooming in the editor.
        /// </summary>
        private bool ctrlArmed = false;

        /// <summary>
        /// Ctrl+C copies only the selection with dots turned back into spaces. The event is marked
        /// handled so the text box does not also copy the dotted text.
        /// </summary>
        private void tbScript_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                this.ctrlArmed = true;
                return;
            }
            if (e.Key == Key.C && this.ctrlArmed)
            {
                Clipboard.SetText(this.tbScript.Text.Substring(this.tbScript.SelectionStart, this.tbScript.SelectionLength).Replace('·', ' '));
                e.Handled = true;
            }
        }

        private void tbScript_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                this.ctrlArmed = false;
            }
        }

        /// <summary>
        /// Collapses runs of dots to one and strips dots at both ends: 'a···b·' becomes 'a·b'.
        /// </summary>
        private void CleanString(object sender, MouseButtonEventArgs e)
        {
            string s = this.tbScript.Text;
            while (s.Contains("··"))
                s = s.Replace("··", "·");
            while (s.StartsWith("·"))
                s = s.Substring(1);
            while (s.EndsWith("·"))
                s = s.Substring(0, s.Length - 1);
            this.tbScript.Text = s;
        }

        /// <summary>
        /// Inserts a read of the current script's own L: variable, named by its scriptId.
        /// </summary>
        private void bInsertScriptVar_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentScript != null)
                this.InsertIntoScriptbox("(L:" + this.currentScript.scriptId + ")");
        }

        /// <summary>
        /// Shared insertion point for picker output. Line breaks and tabs become spaces, carriage
        /// returns are dropped, and spaces become dots. A non-empty selection is replaced;
        /// otherwise the text goes in at the caret. activeInput makes the next tick reformat, and
        /// the edit itself raises rtbEdition_TextChanged, which recompiles.
        /// </summary>
        private void InsertIntoScriptbox(string inputStr)
        {
            if (this.rtbEdition.Selection != null && this.rtbEdition.Selection.Text.Length > 0)
                this.rtbEdition.Selection.Text = inputStr.Replace('\n', ' ').Replace("\r", "").Replace("\t", " ").Replace(" ", "·");
            else
                this.rtbEdition.CaretPosition.InsertTextInRun(inputStr.Replace('\n', ' ').Replace("\r", "").Replace("\t", " ").Replace(" ", "·"));
            this.activeInput = true;
        }

        /// <summary>
        /// Enables inserting the script's own variable only while a saved script is loaded; the
        /// name text itself is not checked.
        /// </summary>
        private void tbScriptname_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.currentScript != null)
                this.bInsertScriptVar.IsEnabled = true;
            else
                this.bInsertScriptVar.IsEnabled = false;
        }

        private void bInsertVKey_Click(object sender, RoutedEventArgs e)
        {
            VKeyInput input = new VKeyInput();
            input.OnInputComplete += Vkdlg_OnInputComplete;
            input.Owner = this;
            input.ShowDialog();
        }

        /// <summary>
        /// The surrounding spaces become dots in InsertIntoScriptbox, keeping the key sequence
        /// apart from neighbouring tokens.
        /// </summary>
        private void Vkdlg_OnInputComplete(string _args)
        {
            this.InsertIntoScriptbox(" " + _args + " ");
        }

        /// <summary>
        /// Selecting a group node (Tag null) copies its name into the group combo.
        /// </summary>
        private void tvEvents_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.tvEvents.SelectedItem != null && ((TreeViewItem)this.tvEvents.SelectedItem).Tag == null)
                this.cbScriptgroup.Text = ((TreeViewItem)this.tvEvents.SelectedItem).Header.ToString();
        }

        /// <summary>
        /// Same single-window pattern as the event picker.
        /// </summary>
        private void bInsertAAOCommand_Click(object sender, RoutedEventArgs e)
        {
            if (this.aaoCmdTree == null)
            {
                this.aaoCmdTree = new AaoCmdTree();
                this.aaoCmdTree.OnItemSelected += AaoCmdTree_OnItemSelected;
                this.aaoCmdTree.Closed += AaoCmdTree_Closed;
                this.aaoCmdTree.Owner = this;
                this.aaoCmdTree.Show();
            }
            else
            {
                this.aaoCmdTree.BringIntoView();
            }
        }

        /// <summary>
        /// Header commands go at the very start of the document with a trailing space, whatever the
        /// caret position. InsertTextInRun keeps that space as typed and does not set activeInput.
        /// Other commands go through InsertIntoScriptbox.
        /// </summary>
        private void AaoCmdTree_OnItemSelected(EventTreeSelection _args)
        {
            if (_args.group.StartsWith("Script Headers"))
            {
                this.rtbEdition.CaretPosition = this.rtbEdition.CaretPosition.DocumentStart;
                this.rtbEdition.CaretPosition.InsertTextInRun(_args.eventId + " ");
            }
            else
                this.InsertIntoScriptbox(_args.eventId);
        }

        private void AaoCmdTree_Closed(object sender, EventArgs e)
        {
            this.aaoCmdTree = null;
            this.rtbEdition.Focus();
        }

        /// <summary>
        /// Single-window pattern again; picked operators are inserted as given.
        /// </summary>
        private void bInsertRpnOp_Click(object sender, RoutedEventArgs e)
        {
            if (this.rpnOpsTree == null)
            {
                this.rpnOpsTree = new RpnOpsTree();
                this.rpnOpsTree.OnItemSelected += RpnOpsTree_OnItemSelected;
                this.rpnOpsTree.Closed += RpnOpsTree_Closed;
                this.rpnOpsTree.Owner = this;
                this.rpnOpsTree.Show();
            }
            else
            {
                this.rpnOpsTree.BringIntoView();
            }
        }

        private void RpnOpsTree_OnItemSelected(EventTreeSelection _args)
        {
            this.InsertIntoScriptbox(_args.eventId);
        }

        private void RpnOpsTree_Closed(object sender, EventArgs e)
        {
            this.rpnOpsTree = null;
            this.rtbEdition.Focus();
        }

        private void bInsertBVarMap_Click(object sender, RoutedEventArgs e)
        {
            if (this.bVarMapTree == null)
            {
                this.bVarMapTree = new BVarMapTree();
                this.bVarMapTree.OnItemSelected += BVarMapTree_OnItemSelected;
                this.bVarMapTree.Closed += BVarMapTree_Closed;
                this.bVarMapTree.Owner = this;
                this.bVarMapTree.Show();
            }
            else
            {
                this.bVarMapTree.BringIntoView();
            }
        }

        /// <summary>
        /// A picked mapping is inserted between two 1 values and followed by a store to
        /// (&gt;L:AAO_INPUT_ACTION, Bool).
        /// </summary>
        private void BVarMapTree_OnItemSelected(EventTreeSelection _args)
        {
            this.InsertIntoScriptbox(" 1 " + _args.eventId + " 1 (>L:AAO_INPUT_ACTION, Bool)");
        }

        private void BVarMapTree_Closed(object sender, EventArgs e)
        {
            this.bVarMapTree = null;
            this.rtbEdition.Focus();
        }

        /// <summary>
        /// Return in the filter box applies the filter; BFilter_Click does not use its sender or
        /// event arguments.
        /// </summary>
        private void tbFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                this.BFilter_Click(null, null);
        }

        /// <summary>
        /// A non-empty filter is stored lower-cased and an empty one removes filtering; the tree is
        /// then rebuilt.
        /// </summary>
        private void BFilter_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbFilter.Text != null && this.tbFilter.Text.Length > 0)
                this.filter = this.tbFilter.Text.ToLower();
            else
                this.filter = null;
            this.PopulateTreeView();
        }

        private void BClearFilter_Click(object sender, RoutedEventArgs e)
        {
            this.filter = null;
            this.PopulateTreeView();
        }

        /// <summary>
        /// Each editor change first applies any pending caret offset, falling back to the document
        /// end when the offset lies beyond the content. It then rebuilds tbScript through Compile.
        /// </summary>
        private void rtbEdition_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.rtbScriptCaret != 0)
            {
                TextPointer tp = this.rtbEdition.Document.ContentStart;
                tp = tp.GetPositionAtOffset(this.rtbScriptCaret);
                if (tp != null)
                    this.rtbEdition.CaretPosition = tp;
                else
                    this.rtbEdition.CaretPosition = this.rtbEdition.Document.ContentEnd;
                this.rtbScriptCaret = 0;
            }
            this.Compile();
        }

        /// <summary>
        /// Turns the editor text into the one-line script: tabs and carriage returns go, and each
        /// line is cut at its first '//', trimmed of whitespace and ended with a dot. Runs of dots
        /// then collapse, and dots at both ends go. Example: lines '1·(&gt;K:A)·//·note', '' and
        /// '2' give '1·(&gt;K:A)··', '·' and '2·', which end up as '1·(&gt;K:A)·2'.
        /// </summary>
        private void Compile()
        {
            var documentRange = new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd);
            string[] splitted = documentRange.Text.Replace("\t", "").Replace("\r", "").Split('\n');
            string newText = "";
            foreach (string part in splitted)
            {
                int commentPos = part.IndexOf("//");
                if (commentPos >= 0)
                    newText = newText + part.Substring(0, commentPos).Trim() + "·";
                else
                    newText = newText + part.Trim() + "·";
            }
            while (newText.Contains("··"))
                newText = newText.Replace("··", "·");
            while (newText.StartsWith("·"))
                newText = newText.Substring(1);
            while (newText.EndsWith("·"))
                newText = newText.Substring(0, newText.Length - 1);
            // The assignment raises TbScript_TextChanged, which converts any spaces left in the
            // text to dots.
            this.tbScript.Text = newText.Trim();
        }

        /// <summary>
        /// Saves the whole editor content, formatting included, as XAML text. TextRange.Save writes
        /// a Section element, which DeSerializeEdition reads back.
        /// </summary>
        private string SerializeEdition()
        {
            var documentRange = new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd);
            using (var stream = new MemoryStream())
            {
                documentRange.Save(stream, DataFormats.Xaml);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Loads the XAML saved by SerializeEdition and moves its blocks into a new document of
        /// PAGEWIDTH. Each Add takes the first block out of the section, so the loop ends when the
        /// section is empty.
        /// </summary>
        private void DeSerializeEdition(string edition)
        {
            using (var reader = XmlReader.Create(new StringReader(edition)))
            {
                Section section = XamlReader.Load(reader) as Section;
                var flowDoc = new FlowDocument();
                flowDoc.MinPageWidth = PAGEWIDTH;
                while (section.Blocks.Count > 0)
                {
                    flowDoc.Blocks.Add(section.Blocks.FirstBlock);
                }
                this.rtbEdition.Document = flowDoc;
            }
        }

        private void rtbEdition_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Ctrl plus wheel zooms the editor by one unit per wheel event. Shrinking stops once the
        /// size is at or below 5.
        /// </summary>
        private void rtbEdition_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!this.ctrlArmed)
                return;
            if (e.Delta > 0)
                this.rtbEdition.FontSize++;
            else
            {
                if (this.rtbEdition.FontSize > 5)
                    this.rtbEdition.FontSize--;
            }
        }

        /// <summary>
        /// The compiled box zooms on any wheel movement, whether Ctrl is held or not, with the same
        /// lower limit.
        /// </summary>
        private void tbScript_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
                this.tbScript.FontSize++;
            else
            {
                if (this.tbScript.FontSize > 5)
                    this.tbScript.FontSize--;
            }
        }

        /// <summary>
        /// Space inserts a dot at the caret instead, and the event is handled so no real space is
        /// typed.
        /// </summary>
        private void rtbEdition_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                this.ctrlArmed = true;
            if (e.Key == Key.Space)
            {
                this.rtbEdition.CaretPosition = this.rtbEdition.CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
                this.rtbEdition.CaretPosition.InsertTextInRun("·");
                e.Handled = true;
            }
        }

        /// <summary>
        /// Releasing modifier, arrow or page keys leaves activeInput alone, so moving the caret or
        /// extending a selection does not trigger a reformat. Any other released key does.
        /// </summary>
        private void rtbEdition_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                this.ctrlArmed = false;                
            else if (e.Key == Key.LeftShift || e.Key == Key.RightShift ||
                     e.Key == Key.LeftAlt || e.Key == Key.RightAlt ||
                     e.Key == Key.Left || e.Key == Key.Right ||
                     e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.PageUp || e.Key == Key.PageDown)
                ;
            else
                this.activeInput = true;
        }

        /// <summary>
        /// Rebuilds the bracket highlighting for the whole editor. Spaces are first replaced by
        /// dots, which rewrites the document and drops earlier formatting. The scan skips text from
        /// '//' to the line end, pushes opener indexes on their own stacks, and sends closers with
        /// an empty stack to redStack. Remaining openers join redStack, the background is reset to
        /// white, and each collected index gets a light pink one-character background.
        /// </summary>
        private void FormatEditor()
        {
            this.bracesStack.Clear();
            this.parentheStack.Clear();
            this.bracketStack.Clear();
            this.redStack.Clear();
            var documentRange = new TextRange(this.rtbEdition.Document.ContentStart, this.rtbEdition.Document.ContentEnd);
            // cleanup text
            string strText = documentRange.Text;
            if (strText.Contains(" "))
            {
                strText = strText.Replace(" ", "·");
                documentRange.Text = strText;
                // Reread after the write so the indexes match the document text as it now stands.
                strText = documentRange.Text;
            }
            // do leveling from bracket 0 a1 bracket 1
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                // check for comment beg
                if (c == '/' && i < strText.Length - 1 && strText[i + 1] == '/')
                {
                    // skip all until comment end
                    while (i < strText.Length && c != '\n')
                    {
                        i++;
                        c = strText[i];
                    }
                }
                if (c == '{')
                    this.bracesStack.Push(i);
                else if (c == '}')
                {
                    if (this.bracesStack.Count > 0)
                        this.bracesStack.Pop();
                    else
                        this.redStack.Push(i);
                }
                else if (c == '(')
                    this.parentheStack.Push(i);
                else if (c == ')')
                {
                    if (this.parentheStack.Count > 0)
                        this.parentheStack.Pop();
                    else
                        this.redStack.Push(i);
                }
                else if (c == '[')
                    this.bracketStack.Push(i);
                else if (c == ']')
                {
                    if (this.bracketStack.Count > 0)
                        this.bracketStack.Pop();
                    else
                        this.redStack.Push(i);
                }
            }
            documentRange.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.White);
            // Any highlighted position sets bracketsUnbalanced, which the timer uses to show the
            // red LED.
            this.bracketsUnbalanced = false;
            while (this.bracesStack.Count > 0)
                this.redStack.Push(this.bracesStack.Pop());
            while (this.bracketStack.Count > 0)
                this.redStack.Push(this.bracketStack.Pop());
            while (this.parentheStack.Count > 0)
                this.redStack.Push(this.parentheStack.Pop());
            while (this.redStack.Count > 0)
            {
                this.bracketsUnbalanced = true;
                // GetTextPointerAtOffset turns the string index into a document position, and the
                // range covers that one character.
                var begPointer = this.rtbEdition.GetTextPointerAtOffset(this.redStack.Pop());
                var endPointer = begPointer.GetPositionAtOffset(1);
                var range = new TextRange(begPointer, endPointer);
                range.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.LightPink);
            }
        }

        #region  Logging

        /// <summary>
        /// Writes a line to the console with the time and milliseconds; failures are ignored.
        /// </summary>
        private void logIt(string s)
        {
            try
            {
                DateTime now = DateTime.Now;
                Console.WriteLine(now.ToString() + "." + now.Millisecond.ToString() + " : " + s);
            }
            catch { }
        }

#endregion
        private void rtbEdition_TextInput(object sender, TextCompositionEventArgs e)
        {

        }

        /// <summary>
        /// Applies the chosen font family to the editor.
        /// </summary>
        private void cbFontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string s = this.cbFontFamily.SelectedItem.ToString();
            this.rtbEdition.FontFamily = new FontFamily(s);
        }

        /// <summary>
        /// Empties both the editor and the compiled box. currentScript stays, so a later update
        /// still targets it.
        /// </summary>
        private void bClearEdit_Click(object sender, RoutedEventArgs e)
        {
            this.tbScript.Text = "";
            this.rtbEdition.Document.Blocks.Clear();
        }

        /// <summary>
        /// Hides the toolbar's overflow area and removes the main panel margin, looking up both
        /// parts by name in its template. A template without them is left as it is.
        /// </summary>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new Thickness();
            }
        }

        /// <summary>
        /// Selects everything and clears all formatting, which also removes the bracket highlights
        /// until the next reformat. The selection stays on the whole text.
        /// </summary>
        private void bRemoveFormat_Click(object sender, RoutedEventArgs e)
        {
            this.rtbEdition.SelectAll();
            this.rtbEdition.Selection.ClearAllProperties();
        }

        /// <summary>
        /// Checks the script with RPNParser after rewriting the pieces the parser is not given as
        /// they stand. Macros, WINVAR reads and stores, MIDI and BIP stores and listen headers are
        /// removed. Variable reads become the literal 1, and stores become numbered (&gt;R:...)
        /// placeholders. Messages are appended to errors, and false means at least one format or
        /// parser error.
        /// </summary>
        private bool IsRpnValid(string script, List<string> errors)
        {
            string scr = script;
            int pos = -1;
            int endPos = -1;
            Dictionary<string, string> varsMap = new Dictionary<string, string>();
            // Parser errors are reset on each call, including the recursive ones below, while
            // errors keeps accumulating across them.
            this.rpnParser.ResetErrors();
            // variables from conditional loop with if{} else{}
            if (scr.StartsWith("["))
            {
                // A script opening with '[' splits at the first ']' into the bracketed part and
                // everything after it, and both must pass. '[1 (>L:A)] 2 (>L:B)' checks '1 (>L:A)'
                // and then ' 2 (>L:B)'; the && skips the second check once the first fails.
                endPos = scr.IndexOf("]");
                if (endPos > 0)
                {
                    string ifPart = scr.Substring(1, endPos - 1);
                    string elsePart = scr.Substring(endPos + 1);
                    return IsRpnValid(ifPart, errors) && IsRpnValid(elsePart, errors);
                }
            }
            // $Macro handling
            pos = scr.IndexOf("<Macro");
            // Each '<Macro' to '</Macro>' block is removed. When no close tag follows, IndexOf
            // gives -1, and adding the 8 characters of '</Macro>' yields 7, which ends the loop.
            while (pos >= 0)
            {
                // find next close tag
                endPos = scr.IndexOf("</Macro>", pos) + 8;
                if (endPos >= 8)
                {
                    string scriptMacro = scr.Substring(pos, endPos - pos);
                    if (!varsMap.ContainsKey(scriptMacro))
                        varsMap.Add(scriptMacro, "");
                    pos = scr.IndexOf("<Macro", pos + 1);
                }
                else
                    // $Macro InError: don't care, let other wise alert
                    pos = -1;
            }
            // SIMPROC
            if (scr.StartsWith("SIMPROC:"))
            {
                // 'SIMPROC:' has 8 characters and '(SIMPROC)' has 9, so only the prefix is
                // dropped.
                scr = scr.Substring(8);
            }
            if (scr.StartsWith("(SIMPROC)"))
            {
                scr = scr.Substring(9);
            }
            //WINVARS
            pos = scr.IndexOf("(WINVAR:");
            // Each WINVAR read up to its first ')' is removed. The next search starts one
            // character after the match.
            while (pos >= 0)
            {
                endPos = scr.IndexOf(")", pos);
                if (endPos > 0)
                {
                    string winvarfull = scr.Substring(pos, endPos - pos + 1);
                    if (!varsMap.ContainsKey(winvarfull))
                        varsMap.Add(winvarfull, "");  // varName could arto contain , String
                    pos = scr.IndexOf("(WINVAR:", pos + 1);
                }
                else
                    // WINVAR w/ InError: don't care, let other wise alert
                    pos = -1;
            }

            pos = scr.IndexOf("(>WINVAR:");
            while (pos >= 0)
            {
                endPos = scr.IndexOf(")", pos);
                if (endPos > 0)
                {
                    string winvarfull = scr.Substring(pos, endPos - pos + 1);
                    if (!varsMap.ContainsKey(winvarfull))
                        varsMap.Add(winvarfull, "");  // varName could arto contain , String
                    pos = scr.IndexOf("(>WINVAR:", pos + 1);
                }
                else
                    // WINVAR w/ InError: don't care, let other wise alert
                    pos = -1;
            }

            //MIDIs
            pos = scr.IndexOf("(>MIDI:");
            // MIDI and BIP stores are removed the same way.
            while (pos >= 0)
            {
                endPos = scr.IndexOf(")", pos);
                if (endPos > 0)
                {
                    string midivarfull = scr.Substring(pos, endPos - pos + 1);
                    if (!varsMap.ContainsKey(midivarfull))
                        varsMap.Add(midivarfull, "");  // varName could arto contain , String
                    pos = scr.IndexOf("(>MIDI:", pos + 1);
                }
                else
                    pos = -1;
            }
            // BIPs
            pos = scr.IndexOf("(>BIP:");
            while (pos >= 0)
            {
                endPos = scr.IndexOf(")", pos);
                if (endPos > 0)
                {
                    string bipvarfull = scr.Substring(pos, endPos - pos + 1);
                    if (!varsMap.ContainsKey(bipvarfull))
                        varsMap.Add(bipvarfull, "");  // varName could arto contain , String
                    pos = scr.IndexOf("(>BIP:", pos + 1);
                }
                else
                    pos = -1;
            }
            // LISTEN_FOR$K conditional loop - used in custom script editor only
            if (scr.StartsWith("(LISTEN_FOR_K:"))
            {
                // '(LISTEN_FOR_K:' is 14 characters long, so a ')' after it drops the whole header
                // and validation continues with the rest.
                endPos = scr.IndexOf(")");
                if (endPos > 14)
                {
                    scr = scr.Substring(endPos + 1).Trim();
                }
            }
            // LISTEN_FOR$RPN evaluation
            if (scr.StartsWith("(LISTEN_FOR_RPN:"))
            {
                // (LISTEN_FOR_RPN:(M:Var1, Percent) 60 > (M:Var2, Meter) 50 >)(A:CIRCUIT ON:29, bool)
                endPos = this.GetClosingBracketPos(scr);
                if (endPos > 16)
                {
                    string part1 = scr.Substring(16, endPos - 16);
                    string part2 = scr.Substring(endPos + 1).Trim();
                    scr = part1 + " " + part2;
                }
            }
            // A:,R:,P:
            foreach (string hdr in Definitions.varGetHeaders)
            {
                pos = scr.IndexOf(hdr);
                while (pos >= 0)
                {
                    endPos = scr.IndexOf(")", pos);
                    if (endPos > pos)
                    {
                        string varType = scr.Substring(pos, endPos - pos + 1);
                        bool formatError = false;
                        // (A:, (E: and (P: reads need a ', ' separator. For any header, a comma
                        // not followed by a space is an error.
                        if (hdr.Equals("(A:") || hdr.Equals("(E:") || hdr.Equals("(P:"))
                        {
                            if (!varType.Contains(", "))
                            {
                                this.rpnParser.errorOps.Add(varType);
                                formatError = true;
                            }
                        }
                        if (!formatError)
                        {
                            if (varType.Contains(",") && !varType.Contains(", "))
                                this.rpnParser.errorOps.Add(varType);
                            else
                            {
                                // A second ':' inside the read must be followed by an integer
                                // before the comma. '(A:CIRCUIT ON:29, bool)' passes with 29,
                                // while '(A:CIRCUIT ON:x, bool)' is reported.
                                int colonPos = scr.IndexOf(":", pos + hdr.Length);
                                if (colonPos > pos && colonPos < endPos)
                                {
                                    // check M:-Variable
                                    int comaPos = scr.IndexOf(",", colonPos);
                                    int idxVal;
                                    if (comaPos > colonPos && !Int32.TryParse(scr.Substring(colonPos + 1, comaPos - colonPos - 1), out idxVal))
                                        this.rpnParser.errorOps.Add(varType);
                                }
                            }
                        }
                        if (!varsMap.ContainsKey(varType))
                            varsMap.Add(varType, "1");  // varName could also contain ", String"
                        // The search resumes at this read's ')'.
                        pos = scr.IndexOf(hdr, endPos);
                    }
                    else
                        // varGet w/ missing endTag: don't care, let otherwise alert
                        pos = -1;
                }
            }
            // (>A:var)
            int assiVar = 0;
            // Stores found through Definitions.varSetHeaders get placeholders whose counter grows
            // only for new entries. If '(>L:' is among the headers, '(>L:A) (>L:B, String)'
            // becomes '(>R:assivar0) (>R:assiStrvar1)'. String and WINVAR stores, K:2: key stores
            // and all other stores get different placeholder names.
            foreach (string hdr in Definitions.varSetHeaders)
            {
                pos = scr.IndexOf(hdr);
                endPos = -1;
                while (pos >= 0)
                {
                    endPos = scr.IndexOf(")", pos);
                    if (endPos > pos)
                    {
                        string varType = scr.Substring(pos, endPos - pos + 1);
                        if (varType.Contains(", String") || varType.Contains("WINVAR"))
                        {
                            if (!varsMap.ContainsKey(varType))   // varName could also contain ", String"
                                varsMap.Add(varType, "(>R:assiStrvar" + assiVar++ + ")");
                        }
                        else if (varType.Contains("K:2:"))     //KEY:Event(n)
                        {
                            if (!varsMap.ContainsKey(varType))   // varName could also contain ", String"
                                varsMap.Add(varType, "(>R:assiDualvar" + assiVar++ + ")");
                        }
                        else
                        {
                            if (!varsMap.ContainsKey(varType))   // varName could also contain ", String"
                                varsMap.Add(varType, "(>R:assivar" + assiVar++ + ")");
                        }
                        pos = scr.IndexOf(hdr, endPos);
                    }
                    else
                        // varSTO w/ missing endTag: don't care, let otherwise alert
                        pos = -1;
                }
            }
            // Each collected piece is replaced everywhere in the script before parsing.
            foreach (string key in varsMap.Keys)
                scr = scr.Replace(key, varsMap[key]);

            this.rpnParser.ParseScript(scr);
            // Format errors found above and the parser's own messages both make the script invalid
            // and are copied to errors.
            if (this.rpnParser.errorOps.Count > 0 || this.rpnParser.errStrs.Count > 0)
            {
                errors.AddRange(this.rpnParser.errorOps);
                errors.AddRange(this.rpnParser.errStrs);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns the index of the ')' that closes the first '(' by counting depth, or -1 when
        /// none does. For '(a(b)c)d' it returns 6.
        /// </summary>
        private int GetClosingBracketPos(string commandString)
        {
            int bracketCount = 0;
            for (int i = 0; i < commandString.Length; i++)
            {
                if (commandString[i] == '(')
                    bracketCount++;
                if (commandString[i] == ')')
                {
                    bracketCount--;
                    if (bracketCount == 0)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Shows either the green LED or the disconnected icon. The bitmap is loaded in full at
        /// EndInit (OnLoad cache) from the path in Definitions, and a new image is built on each
        /// call.
        /// </summary>
        private void HandleLed(Image img, bool val)
        {
            if (val)
            {
                BitmapImage bitm = new BitmapImage();
                bitm.BeginInit();
                bitm.UriSource = new Uri(Definitions.iconLedOn);
                bitm.CacheOption = BitmapCacheOption.OnLoad;
                bitm.EndInit();
                img.Source = bitm;
            }
            else
            {
                BitmapImage bitm = new BitmapImage();
                bitm.BeginInit();
                bitm.UriSource = new Uri(Definitions.iconDisConnected);
                bitm.CacheOption = BitmapCacheOption.OnLoad;
                bitm.EndInit();
                img.Source = bitm;
            }
        }

        /// <summary>
        /// Red LED counterpart, switching between the red on and off icons.
        /// </summary>
        private void HandleRedLed(Image img, bool val)
        {
            if (val)
            {
                BitmapImage bitm = new BitmapImage();
                bitm.BeginInit();
                bitm.UriSource = new Uri(Definitions.iconLedRedOn);
                bitm.CacheOption = BitmapCacheOption.OnLoad;
                bitm.EndInit();
                img.Source = bitm;
            }
            else
            {
                BitmapImage bitm = new BitmapImage();
                bitm.BeginInit();
                bitm.UriSource = new Uri(Definitions.iconLedRedOff);
                bitm.CacheOption = BitmapCacheOption.OnLoad;
                bitm.EndInit();
                img.Source = bitm;
            }
        }

    }

}
