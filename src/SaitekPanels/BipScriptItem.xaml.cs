/*
 * Edits one LED row of a BIP script: a condition, plus the colors to use when it holds and when it
 * doesn't. GetScriptText turns the row into script text, and Populate reads a row back out of a
 * saved script. The condition box shows spaces as "·" and converts them back when text is
 * produced.
 */
using HidLibrary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TormeLia.SaitekPanels
{
    public partial class BipScriptItem : UserControl
    {
        private int ledId;
        /// <summary>
        /// The condition box's caret, saved when it loses focus because the variable dialog takes
        /// focus; picked variables are inserted at this point.
        /// </summary>
        private int tbScriptCaret;

        public BipScriptItem(int ledId)
        {
            InitializeComponent();
            this.ledId = ledId;
            this.lbLedId.Content = ledId;
            // Item order sets the index written into the script: Black 0, Red 1, Green 2, Yellow
            // 3.
            cbColor.Items.Clear();
            cbColor.Items.Add("Black");
            cbColor.Items.Add("Red");
            cbColor.Items.Add("Green");
            cbColor.Items.Add("Yellow");
            cbColor.SelectedIndex = 0;
            cbElseColor.Items.Clear();
            cbElseColor.Items.Add("Black");
            cbElseColor.Items.Add("Red");
            cbElseColor.Items.Add("Green");
            cbElseColor.Items.Add("Yellow");
            cbElseColor.SelectedIndex = 0;
        }

        public string GetScriptText(int bipId)
        {
            string scr = "";
            // Example: condition "(L:x)·1·==", color 1, else 0, bip 2 and led 5 give "(L:x) 1 ==
            // if{ 1 } els{ 0 } (>BIP:2:5)". An empty condition, or one starting "(A:var,", gives
            // an empty string.
            if (tbCondition.Text != string.Empty &&!tbCondition.Text.Equals(string.Empty) && !tbCondition.Text.StartsWith("(A:var,"))
            {
                scr = tbCondition.Text.Replace("·", " ").Trim() + " if{ " + cbColor.SelectedIndex + " } els{ " + cbElseColor.SelectedIndex + " } (>BIP:" + bipId + ":" + ledId + ")";
            }
            return scr;
        }

        private void TbVariable_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                VariableTree vt = new VariableTree(true, true, true, true, true, false, false);
                vt.OnItemSelected += new VariableTree.ItemSelected(this.VarTree_OnItemSelected);
                vt.Closed += new System.EventHandler(this.VarTree_Closed);
                // Modal, so the insertion happens before VarTree_Closed moves the caret to the
                // end.
                vt.ShowDialog();
            }
        }

        private void VarTree_Closed(object sender, System.EventArgs e)
        {
            this.tbCondition.CaretIndex = this.tbCondition.Text.Length;
            this.tbCondition.Focus();
        }

        private void VarTree_OnItemSelected(EventTreeSelection _args)
        {
            tbCondition.Text = tbCondition.Text.Insert(tbScriptCaret, "(" + _args.eventId.Trim() + ")");
        }

        public void Populate(Scripting.Script scr)
        {
            string txt = scr.script;
            // A marker's led id is the text after the last ':' before its closing ')'. The
            // condition is what lies between the previous marker's ')' and this marker.
            int t = txt.IndexOf("(>BIP:");
            int prevT = 0;

            while (t > 0)
            {
                int x = txt.IndexOf(")", t);
                if (x < 0) break;
                try
                {
                    string str = "";
                    for (int i = x - 1; i >= 0 && txt[i] != ':'; i--)
                    {
                        str = txt[i] + str;
                    }

                    // Rows whose id never matches keep their current values, and a parse error
                    // skips only that marker.
                    if (this.ledId == int.Parse(str))
                    {
                        string condition = txt.Substring(prevT, t - prevT).Trim();
                        int ifPos = condition.IndexOf("if{");
                        tbCondition.Text = condition.Substring(0, ifPos).Trim();
                        int endOfIf = condition.IndexOf("}", ifPos);
                        int setColor = int.Parse(condition.Substring(ifPos + 3, endOfIf - ifPos - 3).Trim());
                        cbColor.SelectedIndex = setColor;

                        ifPos = condition.IndexOf("els{", ifPos);
                        endOfIf = condition.IndexOf("}", ifPos);
                        int elseColor = int.Parse(condition.Substring(ifPos + 4, endOfIf - ifPos - 4).Trim());
                        cbElseColor.SelectedIndex = elseColor;
                        break;
                    }
                }
                catch { };
                prevT = x + 1;
                t = txt.IndexOf("(>BIP:", prevT);
            }
        }

        private void TbCondition_LostFocus(object sender, RoutedEventArgs e)
        {
            tbScriptCaret = tbCondition.CaretIndex;
        }

        private void TbCondition_TextChanged(object sender, TextChangedEventArgs e)
        {
            int c = tbCondition.CaretIndex;
            // Shows spaces as "·" and puts a "·" inside ")(" joins so token breaks stay visible; the caret is
            // restored because setting Text moves it.
            tbCondition.Text = tbCondition.Text.Replace("  ", "·").Replace(" ", "·").Replace(")(", ")·(");
            tbCondition.CaretIndex = c;
        }
    }
}
